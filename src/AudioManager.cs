/*
 * Plays music and sound effects through the AudioSources given in the inspector and keeps two
 * flags, sound off and music off, that gate them. Effects go through PlayOnShot, which skips the
 * clip while sound is off. Music goes through PlaySingleBG on MusicSource and stays muted while
 * music is off. The toggles flip a flag and set the pressed button's Image to half alpha when off,
 * and both flags start false on each new instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    /// <summary>
    /// Plays the music and the sound effects, and switches sound and music off and on.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it is ready for any Start; the latest AudioManager to wake replaces it.
        /// </summary>
        public static AudioManager instance;

        public AudioClip MainMenuSound;
        public AudioClip LivingRoomSound;
        public AudioClip KitchenSound;
        public AudioClip JunkyardSound;
        public AudioClip GameOverSound;
        public AudioClip FootStepSound;
        public AudioClip SteelTapclip;
        public AudioClip TrolliSound;
        public AudioClip Craneclip;
        public AudioClip ObjectCollectionSound;
        public AudioClip BodyCutclip;
        public AudioClip JumpSound;
        public AudioClip BtnClickclip;
        public AudioClip CloseClip;

        public AudioSource MusicSource;
        public AudioSource FootStepSource;
        public AudioSource SteelTapSound;
        public AudioSource TroliSource;
        public AudioSource CraneSource;
        public AudioSource ObjectCollect;
        public AudioSource TrapSource;
        public AudioSource BodyCutSound;
        public AudioSource JumpSoundSource;
        public AudioSource CutterSource;
        public AudioSource BtnClickSound;
        public AudioSource CloseBtnSound;

        bool isSoundOff;
        bool isMusicOff;

        void Awake()
        {
            instance = this;
        }

        public void PlayOnShot(AudioClip clip, float volume, AudioSource source)
        {
            if (!isSoundOff)
            {
                source.PlayOneShot(clip, volume);
            }
        }

        public void PlaySingleBG(AudioClip clip, float volume, bool loop)
        {
            MusicSource.clip = clip;
            MusicSource.volume = volume;
            MusicSource.loop = loop;
            // Applied again to each new track, so the music stays silent across track changes
            // while it is off.
            MusicSource.mute = isMusicOff;
            MusicSource.Play();
        }

        public void stopSFx(AudioSource source)
        {
            source.Stop();
        }

        public void SoundToggling(Button button)
        {
            // Only later one-shots are skipped; sounds already playing go on, unlike music, which
            // MusicToggling mutes at once.
            isSoundOff = !isSoundOff;
            Dim(button, isSoundOff);
        }

        public void MusicToggling(Button button)
        {
            isMusicOff = !isMusicOff;
            MusicSource.mute = isMusicOff;
            Dim(button, isMusicOff);
        }

        void Dim(Button button, bool off)
        {
            button.GetComponent<Image>().color = new Color(1, 1, 1, off ? 0.5f : 1);
        }
    }
}
