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

        bool landed;
        RotateWithAxis RWA;

        public void SetNextRotator(RotateWithAxis rwa)
        {
            RWA = rwa;
        }

        void Awake()
        {
            OnNextPLAT.Event += HANDLENEXT;
        }

        private void OnDestroy()
        {
            OnNextPLAT.Event -= HANDLENEXT;
        }

        void HANDLENEXT()
        {
            // Only a platform whose own rotator runs, i.e. one that was landed on, starts the
            // linked next rotator.
            if (RWA && Rotator.enabled)
            {
                StartCoroutine(EnableNext());
            }
        }

        IEnumerator EnableNext()
        {
            // The next rotator is enabled one frame after the event, not during it.
            yield return null;
            RWA.enabled = true;
        }


        private void OnCollisionEnter(Collision collision)
        {
            var player = collision.gameObject.GetComponent<Player>();

            if (player)
            {
                // VFX and score fire once per landing; SetLanded(false) on spawn rearms this for
                // reused platforms.
                if (!landed)
                {
                    var vfx = GameObject.Instantiate(LandingVFX, 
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
            // The rotator runs exactly while the platform counts as landed.
            Rotator.enabled = landed;

            this.landed = landed;
        }
    }
}
