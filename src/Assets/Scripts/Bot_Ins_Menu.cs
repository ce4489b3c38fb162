/*
 * Lets the player pause the game with E, open a menu, and program a robot by dropping up to four
 * command objects into numbered slots. The four slot components record the dropped object's name
 * and an occupied flag. StackHandler, started through RunTheStack, reads those slots in order and
 * maps each name to one of six movement coroutines. It runs those coroutines one after another,
 * each sliding the robot 10 units along one axis. ClearTheStack sends the command objects back to
 * the positions captured in Awake, and ResetStack empties the queued names after each run.
 */
using UnityEngine;

using TMPro;
using System.Collections;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class Bot_Ins_Menu : MonoBehaviour
    {
        /// <summary>
        /// Static, so every instance of this menu shares one open/closed flag; Update uses it to
        /// decide whether E opens or closes the menu.
        /// </summary>
        public static bool menuActive;
        public static bool isPaused;

        public GameObject botMenuUI;
        public GameObject button_at_1;
        public GameObject button_at_2;
        public GameObject button_at_3;
        public GameObject button_at_4;
        public GameObject MovePosX;
        public GameObject MoveNegX;
        public GameObject MovePosY;
        public GameObject MoveNegY;
        public GameObject MovePosZ;
        public GameObject MoveNegZ;
        /// <summary>
        /// Set in Awake from the command objects' current world positions, overwriting any
        /// Inspector value, and used by ClearTheStack to send dropped commands back to their layout
        /// spots.
        /// </summary>
        public Vector3 startPos_MovePosX_cmd;
        public Vector3 startPos_MoveNegX_cmd;
        public Vector3 startPos_MovePosY_cmd;
        public Vector3 startPos_MoveNegY_cmd;
        public Vector3 startPos_MovePosZ_cmd;
        public Vector3 startPos_MoveNegZ_cmd;

        /// <summary>
        /// Each slot object must carry the matching CommandSlot component; Awake fetches it, and
        /// StackHandler and ClearTheStack read its onSlot and cmdname.
        /// </summary>
        public GameObject cmdslot1_obj;
        CommandSlot_1 cmdslot1_script;
        public GameObject cmdslot2_obj;
        CommandSlot_2 cmdslot2_script;
        public GameObject cmdslot3_obj;
        CommandSlot_3 cmdslot3_script;
        public GameObject cmdslot4_obj;
        CommandSlot_4 cmdslot4_script;

        /// <summary>
        /// Method names queued for slots 1 to 4 by StackHandler; a null or empty value means that
        /// slot runs nothing, and ResetStack empties them after each run.
        /// </summary>
        string firstfunc;
        string secondfunc;
        string thirdfunc;
        string fourthfunc;

        public GameObject robot;
        Rigidbody robotRB;
        public float forceMult = 200f;

        void Awake()
        {
            // Replaces any Inspector-assigned robot with the scene object named CubeRobot; if no
            // such object exists, Find returns null and the next line throws.
            robot = GameObject.Find("CubeRobot");
            robotRB = robot.GetComponent<Rigidbody>();

            cmdslot1_script = cmdslot1_obj.GetComponent<CommandSlot_1>();
            cmdslot2_script = cmdslot2_obj.GetComponent<CommandSlot_2>();
            cmdslot3_script = cmdslot3_obj.GetComponent<CommandSlot_3>();
            cmdslot4_script = cmdslot4_obj.GetComponent<CommandSlot_4>();

            // Captured in Awake, before any drag can move them, so these are the positions the
            // commands return to.
            startPos_MovePosX_cmd = MovePosX.transform.position;
            startPos_MoveNegX_cmd = MoveNegX.transform.position;
            startPos_MovePosY_cmd = MovePosY.transform.position;
            startPos_MoveNegY_cmd = MoveNegY.transform.position;
            startPos_MovePosZ_cmd = MovePosZ.transform.position;
            startPos_MoveNegZ_cmd = MoveNegZ.transform.position;
        }

        void Update()
        {
            // Input.GetKeyDown is not affected by Time.timeScale, so E still works while the game
            // is paused at scale 0. The else-if keeps a single press from both opening and closing
            // the menu in the same frame.
            if (Input.GetKeyDown(KeyCode.E) && !menuActive)
            {
                //disable movement of first person camera here
                enableFPS(false);

                //disable time
                Time.timeScale = 0f;

                //enalbe cursor visibility
                Cursor.visible = true;

                //set bot menu ui to true
                botMenuUI.SetActive(true);

                //set some bool for this script
                menuActive = true;
            }
            else if (Input.GetKeyDown(KeyCode.E) && menuActive)
            {
                //enable movement of first person camera here
                enableFPS(true);

                //enable time
                Time.timeScale = 1f;

                //disable cursor visibility
                Cursor.visible = false;

                //set bot menu ui to false
                botMenuUI.SetActive(false);

                //set some bool for this script
                menuActive = false;
            }
        }

        //move in the positive x direction
        public IEnumerator Move_Pos_X(float time = 3f)
        {
            // The target is fixed when the coroutine starts, so each move is relative to wherever
            // the robot is at that moment; queued moves add up, e.g. Move_Pos_X then Move_Pos_Y
            // ends 10 units further along x and 10 along y.
            Vector3 startingPos = robot.transform.position;
            Vector3 finalPos = new Vector3(robot.transform.position.x + 10f, robot.transform.position.y, robot.transform.position.z);

            float elapsedTime = 0;
            // Time.deltaTime is 0 while timeScale is 0, so elapsedTime does not grow and the robot
            // holds still while the menu has the game paused. Example: time 3 with 1.5 s elapsed
            // gives t = 0.5, placing the robot 5 units along.
            while (elapsedTime < time)
            {
                robot.transform.position = Vector3.Lerp(startingPos, finalPos, (elapsedTime / time));
                elapsedTime += Time.deltaTime;
                // Resumes next frame, which spreads the move over many frames instead of jumping
                // in one.
                yield return null;
            }
        }

        //move in the positive y direction
        public IEnumerator Move_Pos_Y(float time = 3f)
        {
            // Same timed interpolation as Move_Pos_X, but along +y.
            Vector3 startingPos = robot.transform.position;
            Vector3 finalPos = new Vector3(robot.transform.position.x, robot.transform.position.y + 10f, robot.transform.position.z);

            float elapsedTime = 0;
            while (elapsedTime < time)
            {
                robot.transform.position = Vector3.Lerp(startingPos, finalPos, (elapsedTime / time));
                elapsedTime += Time.deltaTime;
                yield return null;
            }
        }

        //move in the negative y direction
        public IEnumerator Move_Neg_Y(float time = 3f)
        {
            // Same timed interpolation as Move_Pos_X, but along -y.
            Vector3 startingPos = robot.transform.position;
            Vector3 finalPos = new Vector3(robot.transform.position.x, robot.transform.position.y - 10f, robot.transform.position.z);

            float elapsedTime = 0;
            while (elapsedTime < time)
            {
                robot.transform.position = Vector3.Lerp(startingPos, finalPos, (elapsedTime / time));
                elapsedTime += Time.deltaTime;
                yield return null;
            }
        }

        //move in the negative x direction
        public IEnumerator Move_Neg_X(float time = 3f)
        {
            // Same timed interpolation as Move_Pos_X, but along -x.
            Vector3 startingPos = robot.transform.position;
            Vector3 finalPos = new Vector3(robot.transform.position.x - 10f, robot.transform.position.y, robot.transform.position.z);

            float elapsedTime = 0;
            while (elapsedTime < time)
            {
                robot.transform.position = Vector3.Lerp(startingPos, finalPos, (elapsedTime / time));
                elapsedTime += Time.deltaTime;
                yield return null;
            }
        }

        //move in the positive z direction
        public IEnumerator Move_Pos_Z(float time)
        {
            // Unlike the x and y moves, time has no default, so a caller must pass a duration;
            // StackHandler passes 3.
            Vector3 startingPos = robot.transform.position;
            Vector3 finalPos = new Vector3(robot.transform.position.x, robot.transform.position.y, robot.transform.position.z + 10f);

            float elapsedTime = 0;
            while (elapsedTime < time)
            {
                robot.transform.position = Vector3.Lerp(startingPos, finalPos, (elapsedTime / time));
                elapsedTime += Time.deltaTime;
                yield return null;
            }
        }

        //move in the negative z direction
        public IEnumerator Move_Neg_Z(float time)
        {
            // Same as Move_Pos_Z but toward -z; time also has no default here.
            Vector3 startingPos = robot.transform.position;
            Vector3 finalPos = new Vector3(robot.transform.position.x, robot.transform.position.y, robot.transform.position.z - 10f);

            float elapsedTime = 0;
            while (elapsedTime < time)
            {
                robot.transform.position = Vector3.Lerp(startingPos, finalPos, (elapsedTime / time));
                elapsedTime += Time.deltaTime;
                yield return null;
            }
        }

        /// <summary>
        /// Runs as a coroutine from RunTheStack. It translates each occupied slot's command object
        /// name into a movement method name, clears the slot flags, runs the queued moves in slot
        /// order and then calls ResetStack.
        /// </summary>
        public IEnumerator StackHandler()
        {
            //get the names of functions which may be placed inside of the slots by players
            if (cmdslot1_script.onSlot)
            {
                // cmdname is the dropped object's GameObject name, so these strings must match the
                // scene object names exactly; an unmatched name leaves firstfunc as it was, null
                // before the first run and empty after ResetStack.
                if (cmdslot1_script.cmdname == "Move_Pos_X_Cmd")
                {
                    firstfunc = "Move_Pos_X";
                }
                else if (cmdslot1_script.cmdname == "Move_Neg_X_Cmd")
                    firstfunc = "Move_Neg_X";
                else if (cmdslot1_script.cmdname == "Move_Pos_Y_Cmd")
                    firstfunc = "Move_Pos_Y";
                else if (cmdslot1_script.cmdname == "Move_Neg_Y_Cmd")
                    firstfunc = "Move_Neg_Y";
                else if (cmdslot1_script.cmdname == "Move_Pos_Z_Cmd")
                    firstfunc = "Move_Pos_Z";
                else if (cmdslot1_script.cmdname == "Move_Neg_Z_Cmd")
                    firstfunc = "Move_Neg_Z";
            }

            if (cmdslot2_script.onSlot)
            {
                if (cmdslot2_script.cmdname == "Move_Pos_X_Cmd")
                    secondfunc = "Move_Pos_X";
                else if (cmdslot2_script.cmdname == "Move_Neg_X_Cmd")
                    secondfunc = "Move_Neg_X";
                else if (cmdslot2_script.cmdname == "Move_Pos_Y_Cmd")
                    secondfunc = "Move_Pos_Y";
                else if (cmdslot2_script.cmdname == "Move_Neg_Y_Cmd")
                    secondfunc = "Move_Neg_Y";
                else if (cmdslot2_script.cmdname == "Move_Pos_Z_Cmd")
                    secondfunc = "Move_Pos_Z";
                else if (cmdslot2_script.cmdname == "Move_Neg_Z_Cmd")
                    secondfunc = "Move_Neg_Z";
            }

            if (cmdslot3_script.onSlot)
            {
                if (cmdslot3_script.cmdname == "Move_Pos_X_Cmd")
                    thirdfunc = "Move_Pos_X";
                else if (cmdslot3_script.cmdname == "Move_Neg_X_Cmd")
                    thirdfunc = "Move_Neg_X";
                else if (cmdslot3_script.cmdname == "Move_Pos_Y_Cmd")
                    thirdfunc = "Move_Pos_Y";
                else if (cmdslot3_script.cmdname == "Move_Neg_Y_Cmd")
                    thirdfunc = "Move_Neg_Y";
                else if (cmdslot3_script.cmdname == "Move_Pos_Z_Cmd")
                    thirdfunc = "Move_Pos_Z";
                else if (cmdslot3_script.cmdname == "Move_Neg_Z_Cmd")
                    thirdfunc = "Move_Neg_Z";
            }

            if (cmdslot4_script.onSlot)
            {
                if (cmdslot4_script.cmdname == "Move_Pos_X_Cmd")
                    fourthfunc = "Move_Pos_X";
                else if (cmdslot4_script.cmdname == "Move_Neg_X_Cmd")
                    fourthfunc = "Move_Neg_X";
                else if (cmdslot4_script.cmdname == "Move_Pos_Y_Cmd")
                    fourthfunc = "Move_Pos_Y";
                else if (cmdslot4_script.cmdname == "Move_Neg_Y_Cmd")
                    fourthfunc = "Move_Neg_Y";
                else if (cmdslot4_script.cmdname == "Move_Pos_Z_Cmd")
                    fourthfunc = "Move_Pos_Z";
                else if (cmdslot4_script.cmdname == "Move_Neg_Z_Cmd")
                    fourthfunc = "Move_Neg_Z";
            }

            //clear the onSlots now that the commands have been read
            cmdslot1_script.onSlot = false;
            // Because the flags are cleared here, a drop feeds only one run; running again without
            // a new drop on a slot queues nothing for it, though cmdname stays set for
            // ClearTheStack.
            cmdslot2_script.onSlot = false;
            cmdslot3_script.onSlot = false;
            cmdslot4_script.onSlot = false;

            //run stack functions in correct sequential order (1 -> 4)
            //an empty slot has no function to run
            if (!string.IsNullOrEmpty(firstfunc))
                yield return StartCoroutine(firstfunc, 3); //seconds
            // StartCoroutine with a string looks the method up by name on this component, so the
            // mapped names must match the Move_ methods exactly. Each yield return waits for that
            // coroutine to end, so four filled slots take about 12 seconds of unpaused time.
            if (!string.IsNullOrEmpty(secondfunc))
                yield return StartCoroutine(secondfunc, 3);
            if (!string.IsNullOrEmpty(thirdfunc))
                yield return StartCoroutine(thirdfunc, 3);
            if (!string.IsNullOrEmpty(fourthfunc))
                yield return StartCoroutine(fourthfunc, 3);

            // Called only after every move has finished, so names queued for this run never carry
            // into the next one.
            ResetStack();
        }

        //reset the stack after the commands have been executed
        public void ResetStack()
        {
            // StackHandler's IsNullOrEmpty checks skip empty strings the same as null.
            firstfunc = "";
            secondfunc = "";
            thirdfunc = "";
            fourthfunc = "";
        }

        /// <summary>
        /// Returns each slot's command object to its Awake position by looking it up under the name
        /// the slot recorded. It leaves onSlot and cmdname unchanged, so the slots still report
        /// their last command.
        /// </summary>
        public void ClearTheStack()
        {
            // GameObject.Find only finds active objects; these fields are overwritten on every
            // call, so Inspector values for them are not kept.
            button_at_1 = GameObject.Find(cmdslot1_script.cmdname);
            button_at_2 = GameObject.Find(cmdslot2_script.cmdname);
            button_at_3 = GameObject.Find(cmdslot3_script.cmdname);
            button_at_4 = GameObject.Find(cmdslot4_script.cmdname);

            // A slot whose cmdname matches none of the six names leaves its object where it is.
            if (cmdslot1_script.cmdname == "Move_Pos_X_Cmd")
                button_at_1.transform.position = startPos_MovePosX_cmd;
            else if (cmdslot1_script.cmdname == "Move_Neg_X_Cmd")
                button_at_1.transform.position = startPos_MoveNegX_cmd;
            else if (cmdslot1_script.cmdname == "Move_Pos_Y_Cmd")
                button_at_1.transform.position = startPos_MovePosY_cmd;
            else if (cmdslot1_script.cmdname == "Move_Neg_Y_Cmd")
                button_at_1.transform.position = startPos_MoveNegY_cmd;
            else if (cmdslot1_script.cmdname == "Move_Pos_Z_Cmd")
                button_at_1.transform.position = startPos_MovePosZ_cmd;
            else if (cmdslot1_script.cmdname == "Move_Neg_Z_Cmd")
                button_at_1.transform.position = startPos_MoveNegZ_cmd;

            if (cmdslot2_script.cmdname == "Move_Pos_X_Cmd")
                button_at_2.transform.position = startPos_MovePosX_cmd;
            else if (cmdslot2_script.cmdname == "Move_Neg_X_Cmd")
                button_at_2.transform.position = startPos_MoveNegX_cmd;
            else if (cmdslot2_script.cmdname == "Move_Pos_Y_Cmd")
                button_at_2.transform.position = startPos_MovePosY_cmd;
            else if (cmdslot2_script.cmdname == "Move_Neg_Y_Cmd")
                button_at_2.transform.position = startPos_MoveNegY_cmd;
            else if (cmdslot2_script.cmdname == "Move_Pos_Z_Cmd")
                button_at_2.transform.position = startPos_MovePosZ_cmd;
            else if (cmdslot2_script.cmdname == "Move_Neg_Z_Cmd")
                button_at_2.transform.position = startPos_MoveNegZ_cmd;

            if (cmdslot3_script.cmdname == "Move_Pos_X_Cmd")
                button_at_3.transform.position = startPos_MovePosX_cmd;
            else if (cmdslot3_script.cmdname == "Move_Neg_X_Cmd")
                button_at_3.transform.position = startPos_MoveNegX_cmd;
            else if (cmdslot3_script.cmdname == "Move_Pos_Y_Cmd")
                button_at_3.transform.position = startPos_MovePosY_cmd;
            else if (cmdslot3_script.cmdname == "Move_Neg_Y_Cmd")
                button_at_3.transform.position = startPos_MoveNegY_cmd;
            else if (cmdslot3_script.cmdname == "Move_Pos_Z_Cmd")
                button_at_3.transform.position = startPos_MovePosZ_cmd;
            else if (cmdslot3_script.cmdname == "Move_Neg_Z_Cmd")
                button_at_3.transform.position = startPos_MoveNegZ_cmd;

            if (cmdslot4_script.cmdname == "Move_Pos_X_Cmd")
                button_at_4.transform.position = startPos_MovePosX_cmd;
            else if (cmdslot4_script.cmdname == "Move_Neg_X_Cmd")
                button_at_4.transform.position = startPos_MoveNegX_cmd;
            else if (cmdslot4_script.cmdname == "Move_Pos_Y_Cmd")
                button_at_4.transform.position = startPos_MovePosY_cmd;
            else if (cmdslot4_script.cmdname == "Move_Neg_Y_Cmd")
                button_at_4.transform.position = startPos_MoveNegY_cmd;
            else if (cmdslot4_script.cmdname == "Move_Pos_Z_Cmd")
                button_at_4.transform.position = startPos_MovePosZ_cmd;
            else if (cmdslot4_script.cmdname == "Move_Neg_Z_Cmd")
                button_at_4.transform.position = startPos_MoveNegZ_cmd;
        }

        /// <summary>
        /// Starts StackHandler on this component, so the run stops if this object is deactivated or
        /// destroyed.
        /// </summary>
        public void RunTheStack()
        {
            StartCoroutine(StackHandler());
        }

        private void enableFPS(bool enable)
        {
            // Looks up the controller by scene name on every call; a missing FPSController object
            // makes this throw.
            FirstPersonControllerCustom fps = GameObject.Find("FPSController").GetComponent<FirstPersonControllerCustom>();

            if (enable)
                fps.enabled = true;
            else if (!enable)
            {
                fps.enabled = false;
                // Frees the cursor so it can reach the menu; the enable branch does not lock it
                // again.
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
        }
    }
}
