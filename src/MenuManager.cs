/*
 * Shows or hides its own object, then runs the callback, which must not be null and sees the new
 * state; IsOpen ignores the parents' state.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GameBasic
{
    public class MenuManager : MonoBehaviour
    {
        public bool IsOpen
        {
            get { return gameObject.activeSelf; }
        }

        public void OpenPanel(UnityAction onOpened)
        {
            gameObject.SetActive(true);
            onOpened();
        }

        public void ClosePanel(UnityAction onClosed)
        {
            gameObject.SetActive(false);
            onClosed();
        }
    }
}
