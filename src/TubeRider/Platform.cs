/*
 * Tracks one platform's landing state and hands rotation on to the next platform in the chain. The
 * first Player collision after SetLanded(false) spawns the landing effect, raises the score event
 * and switches this platform's Rotator on. When the next-platform event fires, a platform whose
 * Rotator is running and that has a successor enables that successor's rotator one frame later.
 * The end point getters and the next start/end setters serve the spawner that positions and links
 * platforms.
 */
using System.Collections;
using UnityEngine;

namespace TubeRider
{
    public class Platform : MonoBehaviour
    {
        public IntEvent OnScore;
        public GameEvent OnNextPLAT;
        public RotateWithAxis Rotator;
        public Transform Endpoint;
        public Transform EndpointU;
        public Transform EndpointVisual;
        public IntReference Points;
        public GameObject LandingVFX;

        Transform nextStart;
        Transform nextEnd;

        /// <summary>
        /// Reset to false by Gameplay when the platform is produced, so the score and effect fire
        /// only once per use.
        /// </summary>
        bool landed;
        RotateWithAxis nextRotator;

        public void SetNextRotator(RotateWithAxis rotator)
        {
            nextRotator = rotator;
        }

        void Awake()
        {
            OnNextPLAT.Event += HandleNextPlatform;
        }

        private void OnDestroy()
        {
            OnNextPLAT.Event -= HandleNextPlatform;
        }

        /// <summary>
        /// Every platform receives this event; only those with a running Rotator and a linked
        /// successor act on it.
        /// </summary>
        void HandleNextPlatform()
        {
            if (nextRotator && Rotator.enabled)
            {
                StartCoroutine(EnableNext());
            }
        }

        IEnumerator EnableNext()
        {
            // Waits one frame before enabling the successor's rotator.
            yield return null;
            nextRotator.enabled = true;
        }


        private void OnCollisionEnter(Collision collision)
        {
            var player = collision.gameObject.GetComponent<Player>();

            if (player)
            {
                if (!landed)
                {
                    GameObject.Instantiate(LandingVFX, 
                        player.transform.position, Quaternion.Euler(90, 0, 0));
                    OnScore.Raise(Points);
                }
                SetLanded(true);
            }
        }
        public Vector3 GetEndPoint()
        {
            return Endpoint.position;
        }
        public Vector3 GetEndpointUltimate()
        {
            return EndpointU.position;
        }
        public Transform GetEndPointTrans()
        {
            return EndpointVisual;
        }
        public void SetNextStartEnd(Transform start, Transform end)
        {
            nextStart = start;
            nextEnd = end;
        }

        public Transform GetNextStart()
        {
            return nextStart;
        }

        public Transform GetNextEnd()
        {
            return nextEnd;
        }

        public void SetLanded(bool landed)
        {
            // The Rotator runs only while the platform is landed.
            Rotator.enabled = landed;

            this.landed = landed;
        }
    }
}
