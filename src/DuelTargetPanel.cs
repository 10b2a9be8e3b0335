/*
 * Drives the duel HUD. While enabled, a coroutine counts the slots holding each jam type every 0.3
 * seconds, fills the progress bar with the share held by jam A, and picks both portraits from that
 * share. It does nothing unless the level target is Duel, and it stops once the session reaches
 * its target, leaving a final win pose.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class DuelTargetPanel : MonoBehaviour
{
    /// <summary>
    /// Shared counts from the latest pass, rewritten on every loop.
    /// </summary>
    public static int jamAcount=0;
    public static int jamBcount=0;
    public static bool playerTurn = true;

    public Image playerHead;
    public Image aiHead;

    public Sprite playerAngry;
    public Sprite playerNeutral;
    public Sprite playerHappy;

    public Sprite aiAngry;
    public Sprite aiNeutral;
    public Sprite aiHappy;
    public Sprite aiSad;

    public Image progressBar;
    private void OnEnable()
    {
        StartCoroutine(UpdateRoutine());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator UpdateRoutine()
    {
        if (LevelProfile.main.target != FieldTarget.Duel)
            yield break;
        

        while (true)
        {
            //refresh progress bar
            jamAcount = Slot.all.Count(x => Jam.GetType(x.Value) == "Jam A");
            jamBcount = Slot.all.Count(x => Jam.GetType(x.Value) == "Jam B");
            float progress;
            // With no jam on either side the bar sits at the midpoint, which also avoids a zero
            // divisor; e.g. 3 A and 1 B gives 3/4 = 0.75, past 0.7, so the happy player portrait
            // shows.
            if (jamAcount == 0 && jamBcount == 0)
                progress = 0.5f;
            else
                progress = 1f * jamAcount / (jamAcount + jamBcount);
            progressBar.fillAmount = progress;

            if (progress < 0.3f) //player is a looser
            {
                playerHead.sprite = playerAngry;
                aiHead.sprite = aiHappy;
            }
            else
            if (progress > 0.7f) //player is a winner
            {
                playerHead.sprite = playerHappy;
                aiHead.sprite = aiAngry;
            }
            else
            {
                playerHead.sprite = playerNeutral;
                aiHead.sprite = aiNeutral;
            }
            // Runs after the mood choice so it overrides it; the AI head gets a negative x scale,
            // which mirrors it, and the routine ends here.
            if (SessionAssistant.main.reachedTheTarget)
            {
                playerHead.sprite = playerHappy;
                aiHead.sprite = aiSad;

                playerHead.transform.localScale = Vector3.one;
                aiHead.transform.localScale = new Vector3(-1, 1, 1);
                yield break;
            }

            yield return new WaitForSeconds(0.3f);
        }
    }
}
