/*
 * Wraps SoundManager so that music and sounds start only while the player's isSound setting is on.
 * The stop calls pass straight through to SoundManager whatever that setting is.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class SoundMgr : MonoBehaviour
    {
        public static SoundMgr Instance;
        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else // 如果实例已经存在，就销毁这个多余的实例
            {
                // Only this component is removed, so a duplicate's GameObject stays alive while
                // Instance keeps pointing at the first one.
                Destroy(this);
            }
        }

        public void PlayMusic(string url, bool loop = true)
        {
            if (GameDataMgr.Instance.playerData.isSound)
            {
                SoundManager.Instance.PlayMusic(url, loop);
            }
        }

        public int PlayOneShot(string url, bool loop = false)
        {
            if (GameDataMgr.Instance.playerData.isSound)
            {
                return SoundManager.Instance.PlayOneShot(url, loop);
            }
            // -1 means nothing was started because sound is off, and PlaySound returns the same
            // value in that case.
            return -1;
        }

        public int PlaySound(string url, bool loop = false)
        {
            if (GameDataMgr.Instance.playerData.isSound)
            {
                return SoundManager.Instance.PlaySound(url, loop);
            }
            return -1;
        }

        public void StopSound(int soundid)
        {
            SoundManager.Instance.StopSound(soundid);
        }

        public void StopMuisc()
        {
            SoundManager.Instance.StopMusic();
        }

        public void StopLoopSound(int soundid)
        {
            SoundManager.Instance.StopLoopSound(soundid);
        }
    }
}
