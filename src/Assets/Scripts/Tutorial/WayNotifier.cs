/*
 * Places a pointer along a route and can destroy it after lifeTime seconds.
 */
using System.Collections;
using UnityEngine;

namespace Tutorial
{
    public class WayNotifier : MonoBehaviour
    {
        public void ShowWay(Vector3 from, Vector3 to, float offset, float lifeTime, bool destroyAfterTime)
        {
            // MoveTowards never passes the target: from (0,0,0) to (10,0,0), an offset of 3 gives
            // (3,0,0) and an offset of 20 gives (10,0,0).
            transform.position = Vector3.MoveTowards(from, to, offset);
            transform.LookAt(to);
            if (destroyAfterTime)
            {
                StartCoroutine(DestroyAfter(lifeTime));
            }
        }

        private IEnumerator DestroyAfter(float lifeTime)
        {
            yield return new WaitForSeconds(lifeTime);
            Destroy(gameObject);
        }
    }
}
