using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonControllerCustom : MonoBehaviour
    {
        public float walkSpeed = 5f;

        void Update()
        {
            //lock and hide the cursor while the player walks
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;

            //walk by the movement axes
            Vector3 pos = transform.position;
            // deltaTime carries timeScale: at 5 per second, a held axis of 1 for 60 frames walks
            // 5, and timeScale 0 walks nothing.
            float step = walkSpeed * Time.deltaTime;
            transform.position = new Vector3(pos.x + Input.GetAxis("Horizontal") * step, pos.y, pos.z + Input.GetAxis("Vertical") * step);
        }
    }
}
