/*
 * Draws on-screen arrows for each GameObject in `objects`. An off-screen target gets an arrow
 * pinned to the screen edge and pointing toward it; a visible target can get an arrow hovering
 * beside it. Update attaches a TimeSinceStarted timer to each listed object and removes the object
 * from the list once that timer passes displayingTime. OnGUI recomputes xCenter, yCenter,
 * screenSlope and halfSize on each repaint, then uses CalculateAngle and ProjectToEdge for
 * off-screen points. ProjectToEdge reads those cached fields, so it depends on OnGUI having set
 * them first.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIRadar : MonoBehaviour
{
	public float ArrowSize = 30;
	public float distanceAbove = 20;
	public Texture arrowDark;
	public Texture arrowLight;
	public Texture arrow;
	/// <summary>
	/// Width of a viewport-space square around the centre in which points behind the camera are not
	/// drawn; 0.5 hides points whose x and y both lie between 0.25 and 0.75.
	/// </summary>
	public float blindSpot = 0.5f;
	public List<GameObject> objects = new List<GameObject>();
	public string tagToSearch;
	public float hoverAngle = 270f;
	public bool hoverOnScreen;
	public float distanceMinForHover ;
	public GameObject player;
	float xCenter;
	float yCenter;
	float halfSize;
	float screenSlope;
	Camera cam;
	/// <summary>
	/// Seconds an object stays listed, counted from when Update attached its TimeSinceStarted
	/// component.
	/// </summary>
	public float displayingTime;

	void Start()
	{
		cam = Camera.main;
		player = GameObject.FindGameObjectWithTag("Player");
	}
	void Update(){
	
		foreach(GameObject obj in objects){
			
			// The timer is added on the first pass, so removal can only happen on a later frame;
			// the break means at most one object leaves the list per frame.
			if(obj.GetComponent<TimeSinceStarted>() == null)
			{
				obj.AddComponent<TimeSinceStarted>();
			}
			else if(obj.GetComponent<TimeSinceStarted>().timeSinceInstantiation > displayingTime)
			{
				objects.Remove(obj);
				// Removing the timer means an object added to the list again starts counting from
				// zero.
				Destroy(obj.GetComponent<TimeSinceStarted>());
				break; //Si on supprime un element de la liste, il faut sortir du foreach
			}


		}

	}
	void OnGUI()
	{
		if (Event.current.type.Equals(EventType.Repaint))
		{
			xCenter = cam.pixelWidth / 2f;
			yCenter = cam.pixelHeight / 2f;
			// Height-to-width ratio of the screen, e.g. 1080/1920 = 0.5625; ProjectToEdge compares
			// against it to choose between the top/bottom edges and the side edges.
			screenSlope = (float)cam.pixelHeight / cam.pixelWidth;
			halfSize = ArrowSize / 2;
			foreach (GameObject obj in objects)
			{
				// With the default hoverAngle of 270, angle is 90, so dir equals cam.up and the
				// hover point sits distanceAbove units above the object.
				float angle = hoverAngle-180f;
				float ang = angle * Mathf.Deg2Rad;
				Vector3 dir = cam.transform.right * Mathf.Cos(ang) +
					cam.transform.up * Mathf.Sin(ang);

				Vector3 hoverPos = obj.transform.position + (dir * distanceAbove);
			
				Vector3 position = cam.WorldToViewportPoint(hoverPos); //Conversion avec les coordonnées par rapport aux coordonnées de l'écran

				// Points behind the camera come back mirrored around the viewport centre, so x and y
				// are flipped around 0.5 to make the arrow point the right way.
				if (position.z < 0) { 
					position.x = 1 - position.x;
					position.y = 1 - position.y;
				}

				// Points in front of the camera always pass; points behind it pass only when they
				// fall outside the blind-spot square.
				if( position.z > 0 || (position.z < 0 && ( position.x > 0.5f + blindSpot/2.0f || position.x < 0.5f-blindSpot/2.0f || position.y < 0.5f-blindSpot/2.0f || position.y > 0.5f+blindSpot/2.0f)))
				{
					float x = position.x * cam.pixelWidth; //Reconvertir la position de la cam en position de la fenetre
					// Viewport y grows upward while GUI y grows downward, so y is flipped.
					float y = cam.pixelHeight - (position.y * cam.pixelHeight);

					if (position.z < 0 || y < 0 || y > cam.pixelHeight || x < 0 || x > cam.pixelWidth)
					{

						float angleArrow = CalculateAngle(cam.pixelWidth / 2f, cam.pixelHeight / 2f, x, y);

						Vector2 edgePoint = ProjectToEdge(x, y);
						// The GUI matrix is rotated around the edge point before drawing and then
						// rotated back, so later draws are not rotated.
						GUIUtility.RotateAroundPivot(angleArrow, edgePoint);
						GUI.DrawTexture(new Rect(edgePoint.x - (halfSize), edgePoint.y - (halfSize), ArrowSize, ArrowSize), arrow);

						GUIUtility.RotateAroundPivot(-angleArrow, edgePoint);


					}
					else if(hoverOnScreen)
					{
						// These offset the hover arrow by ArrowSize along the same direction; h is
						// subtracted because GUI y points down.
						float h = Mathf.Sin(ang) * ArrowSize;
						float w = Mathf.Cos(ang) * ArrowSize;

						GUIUtility.RotateAroundPivot(-angle+180,new Vector2(x+w,y-h));
						GUI.DrawTexture(new Rect(x+w, y-h - (halfSize), ArrowSize, ArrowSize), arrow);
						GUIUtility.RotateAroundPivot(angle-180,new Vector2(x+w,y-h));
					}
				}
			}
		}
	}

	/// <summary>
	/// Atan only covers -90 to 90 degrees, so 180 is added for the left half; e.g. dx = -10, dy = 0
	/// gives atan(0) = 0 and then 180.
	/// </summary>
	float CalculateAngle(float x1, float y1, float x2, float y2)
	{
		float dx = x2 - x1;
		float dy = y2 - y1;

		float rad = Mathf.Atan(dy / dx);
		float degrees = rad * 180 / Mathf.PI;

		if (dx < 0)
		{
			degrees += 180;
		}
		return degrees;
	}
	/// <summary>
	/// Scales the centre-to-point vector by n so it ends halfSize inside an edge. On 1920x1080 with
	/// ArrowSize 30, point (3000, 840) gives dx 2040, dy 300 and slope 0.147, which selects the
	/// side branch; n = 945/2040 ≈ 0.463, x = 1905 and y ≈ 679.
	/// </summary>
	Vector2 ProjectToEdge(float x2, float y2)
	{
		float dx = (x2 - cam.pixelWidth / 2f);
		float dy = (y2 - cam.pixelHeight / 2f);
		float slope = dy / dx;

		Vector2 result = new Vector2(0, 0);
		float n;

		// A slope steeper than the screen diagonal means the line leaves through the top or bottom
		// edge.
		if (slope > screenSlope || slope < -screenSlope)
		{
			//Y IS GREATER!!!
			n = (yCenter - halfSize) / dy;
			if (dy < 0)
			{
				result.y = halfSize;
				// Negating n keeps it positive, so dx * n keeps the sign of dx.
				n *= -1;
			}
			else {
				result.y = cam.pixelHeight - halfSize;
			}

			result.x = xCenter + (dx * n);
		}
		else {
			n = (xCenter - halfSize) / dx;
			if (dx < 0)
			{
				result.x = halfSize;
				n *= -1;
			}
			else {
				result.x = cam.pixelWidth - halfSize;
			}
			result.y = yCenter + (dy * n);
		}
		return result;
	}
}
