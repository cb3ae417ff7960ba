/*
 * Manages three light-bomb slots, qte1 to qte3, each filled from 0 to 100. currentSlot counts the
 * filled slots and starts at 3. SlotConsumed empties slots from the top, then starts RefillSlot.
 * RefillSlot fills one slot at refillSpeed per player-second and restarts itself until the slots
 * are full. ConsumeMonoStun drains the highest slot that is not empty and repeats until qte1 is
 * empty, then ends the stun. Refill and RefillAll fill slots at once, stopping any running refill.
 */
using UnityEngine;
using System.Collections;

public class LightBombGauge : MonoBehaviour {

    public static LightBombGauge instance;
    public int currentSlot;
    public float refillSpeed;
    public float consumeSpeedDark;

    public float consumeSpeedNeutral;
    private float consumeSpeed;
    #region QTE
    public float qte1;
    public float qte2;
    public float qte3;
    #endregion
    public bool refillCoroutineRunning;


    #region Awake

    void Awake()
    {
        instance = this;
    }
    #endregion
    #region Start

    void Start () 
    {
        currentSlot = 3;
	}
    #endregion

	void Update () 
    {
        UpdateConsumeSpeed();
	}

    /// <summary>
    /// For negative balance consumeSpeed is not changed and keeps its last value.
    /// </summary>
    void UpdateConsumeSpeed()
    {
        if (Balance.instance.balance > 0)
            consumeSpeed = consumeSpeedDark;
        else if (Balance.instance.balance == 0)
            consumeSpeed = consumeSpeedNeutral;
    }

    #region Slots qui consomment la jauge
    public void SlotConsumed()
    {
        // Empties every slot from the current count upward. For example, at 2, qte3 and qte2 are
        // zeroed and the count drops to 1.
        switch(currentSlot)
        {
            case 3:
                qte3 = 0;
                break;

            case 2:
                qte3 = 0;
                qte2 = 0;
                break;

            case 1:
                qte3 = 0;
                qte2 = 0;
                qte1 = 0;
                break;
        }
        // Stops any running refill, because starting by name would otherwise run two refills at
        // once on the same slots.
        if (refillCoroutineRunning)
        {
            CancelCoroutine();
        }
        currentSlot --;
        StartCoroutine("RefillSlot");
    }
    #endregion

    IEnumerator ConsumeMonoStun()
    {
        // Draining stops automatic refilling, so the slots only go down during the stun.
        CancelCoroutine();

        if (qte3 > 0)
        {
            while (qte3 > 0)
            {
                qte3 -= TimeManager.instance.playerDeltaTime * consumeSpeed;
                yield return 0;
            }
            currentSlot -= 1;
        }
        else if (qte2 > 0)
        {
            while (qte2 > 0)
            {
                qte2 -= TimeManager.instance.playerDeltaTime * consumeSpeed;
                yield return 0;
            }
            currentSlot -= 1;
        }
        else if (qte1 > 0)
        {
            while (qte1 > 0)
            {
                qte1 -= TimeManager.instance.playerDeltaTime * consumeSpeed;
                yield return 0;
            }
            currentSlot -= 1;
        }

        // The stun ends when qte1 is empty. Otherwise the coroutine restarts to drain the next
        // slot. For example, with qte3 at 0 and qte2 at 50, qte2 drains and the coroutine restarts
        // on qte1.
        if (qte1 <= 0)
        {
            currentSlot = 0;
            lightBombManager.instance.StopStunMono();
        }
        else
        {
            StartCoroutine("ConsumeMonoStun");
        }
    }

    #region Remplissage Automatique
    IEnumerator RefillSlot()
    {
        refillCoroutineRunning = true;

        // With negative balance, the slot is chosen from currentSlot. Otherwise the first slot
        // below 100 in the order 1, 2, 3 is filled.
        if (Balance.instance.balance < 0)
        {
            if (currentSlot <= 0)
            {
                // Each slot ends slightly past 100 because the loop stops only after reaching it.
                // With refillSpeed 50, a slot takes 2 player-seconds.
                while (qte1 < 100)
                {
                    qte1 += TimeManager.instance.playerDeltaTime * refillSpeed;
                    yield return 0;
                }	
                currentSlot += 1;
            }
            else if (currentSlot == 1)
            {
                while (qte2 < 100)
                {
                    qte2 += TimeManager.instance.playerDeltaTime * refillSpeed;
                    yield return 0;
                }
                currentSlot += 1;
            }
            else if (currentSlot == 2)
            {
                while (qte3 < 100)
                {
                    qte3 += TimeManager.instance.playerDeltaTime * refillSpeed;
                    yield return 0;
                }
                currentSlot += 1;
            }
            refillCoroutineRunning = false;
            if ( currentSlot < 3)
            {
                StartCoroutine("RefillSlot");
            }
        }
        else if (Balance.instance.balance > -1)
        {
            if (qte1 < 100)
            {
                while (qte1 < 100)
                {
                    qte1 += TimeManager.instance.playerDeltaTime * refillSpeed;
                    yield return 0;
                }
                currentSlot += 1;
            }
            else if(qte2 < 100)
            {
                while (qte2 < 100)
                {
                    qte2 += TimeManager.instance.playerDeltaTime * refillSpeed;
                    yield return 0;
                }
                currentSlot += 1;
            }
            else if (qte3 < 100)
            {
                while (qte3 < 100)
                {
                    qte3 += TimeManager.instance.playerDeltaTime * refillSpeed;
                    yield return 0;
                }
                currentSlot += 1;
            }
            refillCoroutineRunning = false;

            if (qte3 < 100)
            {
                StartCoroutine("RefillSlot");
            }
        }
    }
    #endregion
    #region Refill
    /// <summary>
    /// At 2 only the top slot is missing, so no refill restarts. At 0 or 1, the refill restarts for
    /// the remaining slots.
    /// </summary>
    public void Refill()
    {
        switch(currentSlot)
        {
            case 3:
                break;

            case 2:
                qte3 = 100;
                currentSlot ++;
                CancelCoroutine();
                break;

            case 1:
                qte2 = 100;
                currentSlot++;
                CancelCoroutine();
                StartCoroutine("RefillSlot");
                break;

            case 0:
                qte1 = 100;
                currentSlot++;
                CancelCoroutine();
                StartCoroutine("RefillSlot");
                break;
        }
    }

    public void RefillAll()
    {
        CancelCoroutine();
        qte1 = 100;
        qte2 = 100;
        qte3 = 100;
        currentSlot = 3;

    }
    #endregion

    void CancelCoroutine()
    {
        StopCoroutine("RefillSlot");
        refillCoroutineRunning = false;
    }
}
