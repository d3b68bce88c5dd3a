/*
 * Builds a chain of pooled platforms, each placed past the previous platform's end point. On start
 * and on each restart it resets the counters and spawns the pool's initial amount, the first at
 * this object's position with no rotation. After the first landing is skipped, each landing adds
 * one platform to the far end. Spawn links each new platform to the previous one, so only the
 * newest has no successor.
 */
using UnityEngine;

namespace TubeRider
{
    public class Gameplay : MonoBehaviour
    {
        public Player Player;
        public GameEvent OnLandedOnPlatform;
        public GameEvent OnRestartGame;
        public AnimationCurve rotCurve;
        public AnimationCurve platDistCurve;
        public PlatformPool PlatformPool;
        public FloatReference RandomOffset;
        public Transform GlobalMidpoint;
        public FloatReference ProgressionMax;
        public FloatReference PROGRESSION;

        Platform currentPlatform;
        int numPlat;
        /// <summary>
        /// Makes the first landing after each start or restart add no platform.
        /// </summary>
        bool skippedFirst;

        private void Awake()
        {
            OnLandedOnPlatform.Event += HandleLandedOnPlatform;
            OnRestartGame.Event += SetStartState;

            SetStartState();
        }

        private void OnDestroy()
        {
            OnLandedOnPlatform.Event -= HandleLandedOnPlatform;
            OnRestartGame.Event -= SetStartState;
        }


        void HandleNextPlatform()
        {

        }

        void SetStartState()
        {
            PlatformPool.Initialize(transform);
            currentPlatform = null;
            numPlat = 0;
            skippedFirst = false;

            Spawn(false);

            // Starts at 1 because the unrotated platform above counts; an InitialAmount of 0 or 1
            // still yields one platform.
            for (int i = 1; i < PlatformPool.InitialAmount; ++i)
            {
                Spawn(true);
            }
        }

        void HandleLandedOnPlatform()
        {
            if (!skippedFirst)
            {
                skippedFirst = true;
                return;
            }

            Spawn(true);
        }

        void Spawn(bool setRotation)
        {
            numPlat++;

            // The current platform is null only before the first spawn, which then uses this
            // object's position.
            var lastStart = currentPlatform ? currentPlatform.GetEndPoint() : transform.position;

            if (setRotation)
            {
                var newDelta = Random.insideUnitSphere * 2;
                if (newDelta.y > 0)
                {
                    newDelta.y = -newDelta.y;
                }

                // A unit-sphere point times 2 has each axis in [-2, 2]; after the flip and
                // scaling, y lies in [-1, 0], x in [-2.5, 2.5] and z in [-2.4, 2.4], so each
                // platform drops or stays level.
                newDelta.y *= 0.5f;
                newDelta.x *= 1.25f;
                newDelta.z *= 1.2f;

                lastStart += newDelta;

                // Needs a current platform, which the earlier Spawn(false) provides. The gap keeps
                // its Endpoint-to-EndpointU direction, and its length becomes the old distance
                // times the curve value: 4 units at 1.5 gives 6.
                var gap = currentPlatform.GetEndpointUltimate() - currentPlatform.GetEndPoint();
                var dist = gap.magnitude;
                PROGRESSION.Value = Mathf.Clamp(numPlat / ProgressionMax, 0, 1f);
                gap = gap.normalized * platDistCurve.Evaluate(PROGRESSION);
                gap *= dist;
                lastStart += gap;
            }

            var platform = PlatformPool.TryProduce(lastStart, new Quaternion());
            platform.SetLanded(false);

            if (setRotation)
            {
                var offsetAmount = RandomOffset * rotCurve.Evaluate(PROGRESSION);
                offsetAmount = 20;
                platform.transform.localRotation = Quaternion.Euler(0, Random.Range(-offsetAmount, offsetAmount), 0);
            }

            // Gives the previous platform the new one's transform, visual end point and rotator.
            if (currentPlatform)
            {
                currentPlatform.SetNextStartEnd(platform.transform, platform.GetEndPointTrans());
                currentPlatform.SetNextRotator(platform.Rotator);
            }

            currentPlatform = platform;
        }

        void Update()
        {
        }
    }
}
