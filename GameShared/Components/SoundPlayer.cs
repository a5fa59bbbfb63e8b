/*
 * Plays sound effects and looping background music through the AudioSource on its object; M
 * toggles music and N toggles effects. The constructor publishes the instance through the static
 * I, which the static Play uses, so Play needs an instance whose Start has already fetched the
 * source. One second after start, a coroutine logs a warning when there are fewer NPCs or enemy
 * zones than items or enemies.
 */
using System;
using System.Collections;
using VikingEngine;
using VikingEngine.Components;
using VikingEngine.Network.Components;

namespace GameShared.Components
{
    public class SoundPlayer : Component
    {
        static SoundPlayer I { get; set; }
        AudioSource source;
        public static event Action OnMuteSound;
        public static event Action OnMuteMusic;
        private int musicIndex = -1;

        public SoundPlayer()
        {
            I = this;
        }

        public override void Start()
        {
            StartCoroutine(ContentChecker());

            source = GameObject.GetComponent<AudioSource>();
            RestartMusic();
            base.Start();
        }
        void RestartMusic()
        {
            // musicIndex is -1 until music first plays. After that it holds the index returned by
            // Play, so the track can be stopped on a toggle.
            source.Stop(musicIndex);
            if (!muteMusic)
            {
                // Music loops at volume 0.1; effects in Play use 0.35.
                musicIndex = source.Play(new AudioClip("sound/music", 0.1f, true));
            }
        }

        private IEnumerator ContentChecker()
        {
            yield return new WaitSeconds(1);
            System.Console.WriteLine("Making sure the content balance is in order");
            if (NPCBehaviour.ItemIndex < JsonContentLoader.JsonContent.Armors.Count + JsonContentLoader.JsonContent.Weapons.Count) 
            {
                System.Console.WriteLine($"WARNING! There are fewer npcs in the game than items ({NPCBehaviour.ItemIndex} npcs and {JsonContentLoader.JsonContent.Armors.Count + JsonContentLoader.JsonContent.Weapons.Count} items), meaning not all items are available.");
            }
            if (EnemyZone.EnemyContentIndex < JsonContentLoader.JsonContent.Enemies.Count) 
            {
                System.Console.WriteLine($"WARNING! There are fewer enemy zones in the game than enemies ({EnemyZone.EnemyContentIndex} zones and {JsonContentLoader.JsonContent.Enemies.Count} enemies), meaning not all enemies are available.");
            }
        }

        bool muteMusic, muteSound;

        public static void Play(string sound)
        {
            if (I.muteSound) return;

            I.source.Play(new AudioClip(sound, 0.35f));
        }

        public override void Update()
        {
            if (ChatRespectingInput.KeyDown(Keys.M))
            {
                // The mute events fire on every press, whether muting or unmuting, and before the
                // flag changes.
                OnMuteMusic?.Invoke();
                muteMusic = !muteMusic;
                RestartMusic();
            }
            if (ChatRespectingInput.KeyDown(Keys.N))
            {
                OnMuteSound?.Invoke();
                muteSound = !muteSound;
            }

            base.Update();
        }
    }
}
