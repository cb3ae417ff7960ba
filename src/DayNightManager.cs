/*
 * Drives scene lights and objects from Balance every frame. Balance -1 sets isDay, 1 clears it,
 * and 0 leaves it as it was. Objects in objectsToDesactivate are shown by day and hidden by night.
 * Each light group eases its lights' colour toward the day or night colour and sets the intensity
 * directly.
 */
using UnityEngine;

public class DayNightManager : MonoBehaviour {

    public GameObject[] objectsToDesactivate;
    [System.Serializable]
    public struct LightGroup
    {
        public string groupName;
        [Range(0.01f,0.2f)]
        public float speed;
        public Color dayColor;
        public Color nightColor;
        public float dayIntensity;
        public float nightIntensity;
        public GameObject lightParent;
        public Light[] lights;
    }

    public LightGroup[] lightGroups;

    #region Start
    void Start () 
    {

        for (int i = 0; i < lightGroups.Length; i++)
        {
            for (int j = 0; j < lightGroups[i].lightParent.transform.childCount; j++)
            {
                if (j == 0)
                {
                    // The array is sized to the child count when the first child is reached, and
                    // each direct child's Light fills one slot in child order.
                    lightGroups[i].lights = new Light[lightGroups[i].lightParent.transform.childCount];
                }
                lightGroups[i].lights[j] = lightGroups[i].lightParent.transform.GetChild(j).light;
            }
        }
	}
    #endregion
    #region Update
    void Update () 
    {
        // The colours are eased using the isDay value from the previous frame, so a change in
        // Balance shows one frame later.
        ChangeAmbientLights();


        if (Balance.instance.balance == -1)
        {
            isDay = true;
        }
        else if(Balance.instance.balance == 1)
        {
            isDay = false;
        }

        for (int i = 0; i < objectsToDesactivate.Length; i++)
        {
            if (isDay)
            {
                objectsToDesactivate[i].SetActive(true);
            }
            else
            {
                objectsToDesactivate[i].SetActive(false);
            }
        }
	}
    #endregion

    #region ChangeAmbientLights
    void ChangeAmbientLights()
    {
        for (int i = 0; i < lightGroups.Length; i++)
        {
            for (int j = 0; j < lightGroups[i].lights.Length; j++)
            {
                if (isDay)
                {
                    // Each frame moves the colour a fixed fraction toward the target. With speed
                    // 0.1, 10% of the remaining difference goes each frame, so the rate depends on
                    // frame rate. Intensity jumps straight to its target.
                    lightGroups[i].lights[j].color = Color.Lerp(lightGroups[i].lights[j].color, lightGroups[i].dayColor, lightGroups[i].speed);
                    lightGroups[i].lights[j].intensity = lightGroups[i].dayIntensity;
                }
                else
                {
                    lightGroups[i].lights[j].color = Color.Lerp(lightGroups[i].lights[j].color, lightGroups[i].nightColor, lightGroups[i].speed);
                    lightGroups[i].lights[j].intensity = lightGroups[i].nightIntensity;
                }
            }
        }
    }
    #endregion

    bool inTransition;

    public bool isDay = true;
  
}
