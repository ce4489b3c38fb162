/*
 * Turns a UI element into slot three of the robot command stack: a command object dropped here is
 * snapped onto it, and its name and an occupied flag are left for Bot_Ins_Menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class CommandSlot_3 : MonoBehaviour, IDropHandler
    {
        public GameObject botInsMenu;
        public Bot_Ins_Menu botInsMenuScr;
        public bool onSlot;
        public string cmdname;
        void Start()
        {
            botInsMenuScr = botInsMenu.GetComponent<Bot_Ins_Menu>();
        }

        public void OnDrop(PointerEventData eventData)
        {
            Debug.Log("OnDrop");
            if (eventData.pointerDrag != null)
            {
                eventData.pointerDrag.GetComponent<RectTransform>().anchoredPosition = GetComponent<RectTransform>().anchoredPosition;
                // StackHandler and ClearTheStack compare this name against the six command object
                // names.
                cmdname = eventData.pointerDrag.name;

                onSlot = true;
            }
        }
    }
}
