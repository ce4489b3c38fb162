/*
 * Builds in memory the objects the game scripts expect: a robot, a player carrying
 * FirstPersonControllerCustom, six command buttons, four command slots and a menu object whose
 * Bot_Ins_Menu fields point at them. Each GameObject registers itself with Engine when
 * constructed, so the constructor only creates and wires them, then plays one frame for Awake and
 * Start. PressE and Wait advance the shared static frame loop, and Drop hands a named button to a
 * slot's drop handler.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.Characters.FirstPerson;

namespace Example
{
    // The scene the scripts expect, laid out as the scene's objects and the Inspector would.
    public class GameScene
    {
        /// <summary>
        /// Each frame sets Time.frameLength to this, so at timeScale 1 one second takes 60 frames.
        /// </summary>
        public const float FrameLength = 1f / 60f;

        public readonly GameObject robot = new GameObject("CubeRobot", typeof(Rigidbody));
        public readonly GameObject player = new GameObject("FPSController", typeof(FirstPersonControllerCustom));
        public readonly GameObject[] buttons = new GameObject[6];
        public readonly GameObject[] slots = new GameObject[4];
        public readonly Bot_Ins_Menu menu;

        public GameScene()
        {
            string[] names = { "Move_Pos_X_Cmd", "Move_Neg_X_Cmd", "Move_Pos_Y_Cmd", "Move_Neg_Y_Cmd", "Move_Pos_Z_Cmd", "Move_Neg_Z_Cmd" };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i] = new GameObject(names[i], typeof(RectTransform));
                // Buttons stand at x -300 from y 150 down by 60, so Move_Neg_Y_Cmd, index 3,
                // starts at (-300, -30, 0).
                buttons[i].transform.position = new Vector3(-300f, 150f - 60f * i, 0f);
            }

            var menuObject = new GameObject("BotInstructionMenu");
            var botMenuUI = new GameObject("BotMenuUI");
            botMenuUI.SetActive(false);
            for (int i = 0; i < slots.Length; i++)
            {
                slots[i] = new GameObject("CommandSlot_" + (i + 1), typeof(RectTransform));
                slots[i].transform.position = new Vector3(-20f + 80f * i, 0f, 0f);
            }
            // Each slot gets the menu's GameObject, not its Bot_Ins_Menu, which is added only
            // below.
            slots[0].AddComponent<CommandSlot_1>().botInsMenu = menuObject;
            slots[1].AddComponent<CommandSlot_2>().botInsMenu = menuObject;
            slots[2].AddComponent<CommandSlot_3>().botInsMenu = menuObject;
            slots[3].AddComponent<CommandSlot_4>().botInsMenu = menuObject;

            menu = menuObject.AddComponent<Bot_Ins_Menu>();
            menu.botMenuUI = botMenuUI;
            menu.MovePosX = buttons[0];
            menu.MoveNegX = buttons[1];
            menu.MovePosY = buttons[2];
            menu.MoveNegY = buttons[3];
            menu.MovePosZ = buttons[4];
            menu.MoveNegZ = buttons[5];
            menu.cmdslot1_obj = slots[0];
            menu.cmdslot2_obj = slots[1];
            menu.cmdslot3_obj = slots[2];
            menu.cmdslot4_obj = slots[3];

            // Every reference above must be set before this frame, which runs the scripts' Awake
            // and Start.
            Engine.Frame(FrameLength);
        }

        // The player presses E for one frame.
        public static void PressE()
        {
            Engine.Press(KeyCode.E);
            Engine.Frame(FrameLength);
        }

        // Frames of FrameLength play for that long.
        public static void Wait(float seconds)
        {
            // Rounds to whole frames: 1.5 s is 90 frames, 0.01 s is one, and zero or less plays
            // none.
            for (int frame = 0; frame < Math.Round(seconds / FrameLength); frame++)
                Engine.Frame(FrameLength);
        }

        // The event system drops a button, or nothing where no button has that name, on slot 1 to 4.
        public void Drop(string button, int slot) =>
            slots[slot - 1].GetComponent<IDropHandler>().OnDrop(new PointerEventData { pointerDrag = Array.Find(buttons, b => b.name == button) });
    }
}
