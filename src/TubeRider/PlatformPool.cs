/*
 * Platform pool asset that, after the base activation toggle, switches the platform's rotator off
 * on both activation and deactivation.
 */
using UnityEngine;

namespace TubeRider
{
    [CreateAssetMenu(menuName = "Static/Pool/Platform")]
    public class PlatformPool : ComponentPool<Platform>
    {
        protected override void SetActiveState(Platform pooledObject, bool active)
        {
            base.SetActiveState(pooledObject, active);
            pooledObject.Rotator.enabled = false;
        }
    }
}
