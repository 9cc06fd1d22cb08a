/*
 * Tracks which creature is selected and runs the level-end sequence: CompleteLevel shows each
 * colour in EndColorSequence for about a second, then fires EndSequenceEvent. It also loads the
 * next scene by build index and quits the application.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class GameStateManager : MonoBehaviour
{
    Creature _SelectedCreature;
    public Creature SelectedCreature
    {
        get
        {
            return _SelectedCreature;
        }

        set
        {
            // Reassigning the same creature does nothing, so its colours and sound aren't applied
            // again.
            if (value != _SelectedCreature)
            {
                if (_SelectedCreature != null)
                {
                    _SelectedCreature.Selected = false;
                }

                _SelectedCreature = value;
                // Assigning null only clears the selection.
                if (_SelectedCreature != null)
                {
                    _SelectedCreature.Selected = true;
                }
            }
        }
    }

    public UnityEvent EndSequenceEvent;
    public List<ColorFlags> EndColorSequence = new List<ColorFlags>();

    public void CompleteLevel()
    {
        // Calling this again while a sequence runs starts a second one alongside it.
        StartCoroutine(PlayLevelFinishedSequence());
    }

    IEnumerator PlayLevelFinishedSequence()
    {
        ColorManager CM = FindObjectOfType<ColorManager>();
        // Each colour stays for at least one second, counted in frame time.
        float duration = 1;

        foreach (var color in EndColorSequence)
        {
            float timer = 0;

            // SetColors plays the change sound at every step.
            CM.SetColors(color);
            while (timer < duration)
            {
                timer += Time.deltaTime;

                yield return new WaitForEndOfFrame();
            }
        }

        EndSequenceEvent.Invoke();
    }

    public void LoadNextScene()
    {
        // Loads the next scene in build order; for example, from build index 2 it loads 3.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
