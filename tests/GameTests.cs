/*
 * xUnit tests that build a fresh GameScene for each test and drive it through its helpers. They
 * check that E toggles the menu and the player's walking, that drops place buttons on slots, that
 * a stack run moves the robot once the menu closes, and that clear sends buttons back. Engine and
 * Bot_Ins_Menu.menuActive are static, so each test resets them before building the scene.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class GameTests
    {
        readonly GameScene scene;

        public GameTests()
        {
            Engine.Reset();
            // Engine.Reset leaves this static alone, so a test that ended with the menu open would
            // start the next one open.
            Bot_Ins_Menu.menuActive = false;
            scene = new GameScene();
        }

        static void AssertNear(Vector3 expected, Vector3 actual)
        {
            Assert.Equal(expected.x, actual.x, 0.1f);
            Assert.Equal(expected.y, actual.y, 0.1f);
            Assert.Equal(expected.z, actual.z, 0.1f);
        }

        [Fact]
        public void EOpensAndClosesTheMenu_AndThePlayerWalksOnlyWhileItIsClosed()
        {
            var fps = scene.player.GetComponent<FirstPersonControllerCustom>();
            // The axis is held throughout; the player should move only once the menu is closed
            // again.
            Engine.Hold("Horizontal", 1f);

            GameScene.PressE();
            Assert.True(Bot_Ins_Menu.menuActive);
            Assert.True(scene.menu.botMenuUI.activeSelf);
            Assert.False(fps.enabled);
            Assert.Equal(0f, Time.timeScale);
            Vector3 before = scene.player.transform.position;
            GameScene.Wait(1f);
            Assert.Equal(before, scene.player.transform.position);
            Assert.True(Cursor.visible);
            Assert.Equal(CursorLockMode.None, Cursor.lockState);

            GameScene.PressE();
            Assert.False(Bot_Ins_Menu.menuActive);
            Assert.False(scene.menu.botMenuUI.activeSelf);
            Assert.True(fps.enabled);
            Assert.Equal(1f, Time.timeScale);
            GameScene.Wait(1f);
            // Sixty frames of 5 × 1/60 at timeScale 1 walk 5 units along x.
            AssertNear(new Vector3(before.x + 5f, before.y, before.z), scene.player.transform.position);
            Assert.False(Cursor.visible);
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        }

        [Fact]
        public void ADropPutsTheButtonOnTheSlot_AndADropOfNothingChangesNothing()
        {
            scene.Drop("Move_Neg_Y_Cmd", 2);
            var slot = scene.slots[1].GetComponent<CommandSlot_2>();
            Assert.Equal(scene.slots[1].transform.position, scene.buttons[3].transform.position);
            Assert.Equal("Move_Neg_Y_Cmd", slot.cmdname);
            Assert.True(slot.onSlot);

            Vector3[] placed = scene.buttons.Select(b => b.transform.position).ToArray();
            // No button has this name, so pointerDrag is null and nothing should move.
            scene.Drop("No_Such_Cmd", 3);
            Assert.False(scene.slots[2].GetComponent<CommandSlot_3>().onSlot);
            Assert.Equal(placed, scene.buttons.Select(b => b.transform.position));
        }

        [Fact]
        public void TheStackMovesTheRobotByEachCommandInTurn_OnceTheMenuIsClosed()
        {
            GameScene.PressE();
            scene.Drop("Move_Pos_X_Cmd", 1);
            scene.Drop("Move_Pos_Z_Cmd", 2);
            scene.Drop("Move_Neg_Y_Cmd", 3);
            scene.Drop("Move_Pos_X_Cmd", 4);
            scene.menu.RunTheStack();
            // The stack was run with the menu open, and the robot is expected to stay at the
            // origin.
            GameScene.Wait(2f);
            Assert.Equal(new Vector3(0f, 0f, 0f), scene.robot.transform.position);

            GameScene.PressE();
            GameScene.Wait(1.5f);
            AssertNear(new Vector3(5f, 0f, 0f), scene.robot.transform.position);
            GameScene.Wait(11f);
            // The four moves add up: two +X give x 20, −Y gives y −10 and +Z gives z 10, so each
            // command is expected to move 10 units, and after 1.5 s the first is expected to have
            // covered 5.
            AssertNear(new Vector3(20f, -10f, 10f), scene.robot.transform.position);
            Assert.False(scene.slots[0].GetComponent<CommandSlot_1>().onSlot);
            Assert.False(scene.slots[1].GetComponent<CommandSlot_2>().onSlot);
            Assert.False(scene.slots[2].GetComponent<CommandSlot_3>().onSlot);
            Assert.False(scene.slots[3].GetComponent<CommandSlot_4>().onSlot);
        }

        [Fact]
        public void AStackWithEmptySlotsRunsTheOthers()
        {
            scene.Drop("Move_Neg_X_Cmd", 2);
            scene.Drop("Move_Neg_Z_Cmd", 4);
            scene.menu.RunTheStack();
            GameScene.Wait(7f);
            // The empty slots 1 and 3 are skipped; −X and −Z each give 10 units, with the menu
            // never opened.
            AssertNear(new Vector3(-10f, 0f, -10f), scene.robot.transform.position);
        }

        [Fact]
        public void ClearSendsTheButtonsOnTheSlotsBack()
        {
            Vector3[] start = scene.buttons.Select(b => b.transform.position).ToArray();
            scene.Drop("Move_Pos_Y_Cmd", 1);
            scene.Drop("Move_Neg_Z_Cmd", 3);

            scene.menu.ClearTheStack();
            // The dropped buttons should be back at the column spots GameScene gave them.
            Assert.Equal(start, scene.buttons.Select(b => b.transform.position));
        }
    }
}
