/*
 * Lets its GameObject be destroyed on request through DestroySelf.
 */
using UnityEngine;

public class SoftResetAnimationController : MonoBehaviour
{
    #region TMONOBEHAVIOUR METHODS

    public void DestroySelf()
    {
        Destroy(gameObject);
    }

    #endregion
}
