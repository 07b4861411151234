/*
 * Plays the shared button click when the store is clicked, if a SoundController has registered
 * itself.
 */
using UnityEngine;

public class StoreUIController : MonoBehaviour
{
    public void StoreClicked()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.PlayButtonClick();
        }
    }
}
