/*
 * Destroys its own GameObject a set number of seconds after it starts.
 */
using UnityEngine;

namespace InguzPings
{
    public class SelfDestruct : MonoBehaviour
    {
        /// <summary>
        /// Удалять объект через
        /// </summary>
        public float selfdestruct_in = 4.0f;

        void Start()
        {
            // Zero keeps the object alive.
            if(selfdestruct_in != 0.0f)
                Destroy(gameObject, selfdestruct_in);
        }
    }
}
