/*
 * About 0.1 s after its object starts, asks WarMusicManager, if one is registered, to switch to
 * the track chosen in the inspector.
 */
using System.Collections;
using System.Collections.Generic;
using Common.Managers;
using UnityEngine;

namespace Gameplay.Audio
{
    public class WarMusicTrigger : MonoBehaviour
    {
        [SerializeField] private WarMusicManager.Track trackToTrigger;

        IEnumerator Start()
        {
            // WarMusicManager's Start reads the base volumes before its own wait. This delay gives
            // it time to run before Play fades to those volumes.
            yield return new WaitForSeconds(0.1f);
            
            if(Manager.Contains<WarMusicManager>())
                Manager.Get<WarMusicManager>().Play(trackToTrigger);
        }
    }
}
