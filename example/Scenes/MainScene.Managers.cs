/*
 * Creates one GameObject per manager under root and fills in the inspector fields each would
 * otherwise get in the editor. It draws on the Park from BuildPark and the Hud from BuildCanvas,
 * so BuildManagers must run after both. Private fields are set by name through With. Music gives
 * the two music managers looping sources that start disabled. Clip makes a named clip for each
 * source and for the click sound. Translations turns a flat key/text array into translation
 * entries.
 */
using Common.Crosspromo;
using Common.Managers;
using Common.Managers.Audio;
using Gameplay.Audio;
using GameUI;
using Managers;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using static Example.Scenes.Build;

namespace Example.Scenes
{
    public static partial class MainScene
    {
        /// <summary>
        /// The managers, one object each, with the data their inspectors hold.
        /// </summary>
        private static void BuildManagers(Transform root, Park park, Hud hud)
        {
            Child<ModelManager>(root, "ModelManager").defaultSOGURL = "https://example.com/more-games";
            // The state objects are built under the StateMachineManager's own transform and get
            // the hud they need.
            BuildStates(Child<StateMachineManager>(root, "StateMachineManager").transform, hud);

            CurrencyManager currency = Child<CurrencyManager>(root, "CurrencyManager");
            // The "gems" key has to match the resource name the GemMine generator produces in the
            // Generators table, and it starts at 0.
            currency.additionalResources = new AdditionalResourcesDictionary();
            currency.additionalResources["gems"] = 0;

            // The configs arrive in Generators order. The visualizations handed to GameManager
            // below come from the same BuildPark loop, so entry i of both describes the same
            // generator.
            With(Child<GeneratorManager>(root, "GeneratorManager"), "generatorConfigs", park.configs.ToArray());
            Child<TimeManager>(root, "TimeManager");
            GameObject game = Go("GameManager", root, typeof(StatsReporter));
            With(Add<GameManager>(game), "_generatorVisualizationList", park.visualizations.ToArray());

            ShopManager shop = Child<ShopManager>(root, "ShopManager");
            // The tap upgrade is the only soft upgrade, and the time wraps and soft-reset reward
            // from BuildUpgrades are the hard ones. Elite upgrades get an empty array rather than
            // null.
            shop.softUpgrades = new GenericUpgrade[] { hud.tapUpgrade };
            shop.hardUpgrades = hud.hardUpgrades;
            shop.eliteUpgrades = new GenericUpgrade[0];

            BuildAchievements(root, hud);
            BuildStore(root);
            IntrudersManager intruders = Child<IntrudersManager>(root, "IntrudersManager");
            // The one intruder prefab from BuildPark, with the two mine-shaft transforms it
            // created.
            intruders.intruderPrefabs = new[] { park.intruderPrefab };
            intruders.mineShafts = park.mineShafts;
            Child<TutorialManager>(root, "TutorialManager").tutorial = hud.tutorial;
            Child<HeyzapManagerV2>(root, "HeyzapManagerV2");
            Child<StatsManager>(root, "StatsManager");
            Child<CanvasManager>(root, "CanvasManager").canvas = hud.canvas;
            CommonUIManager commonUI = Child<CommonUIManager>(root, "CommonUIManager");
            commonUI.background = hud.background;
            commonUI.backgroundOverlay = hud.backgroundOverlay;
            Child<CrosspromoManager>(root, "CrosspromoManager").iconPrefab = CrosspromoIcon();
            Child<ClickerColorManager>(root, "ClickerColorManager").colors = new[] { new Color(1f, 0.8f, 0.1f), new Color(0.95f, 0.95f, 0.95f), new Color(0.85f, 0.85f, 0.9f) };
            Child<TranslationsManager>(root, "TranslationsManager").translations = Translations();
            // With playOnAwake off, the shared sound source stays silent until something plays
            // through it.
            Go("SoundsManager", root, typeof(AudioSource), typeof(SoundsManager)).GetComponent<AudioSource>().playOnAwake = false;
            Child<ClipsManager>(root, "ClipsManager").clips = new[] { Clip("button_click") };
            Child<MixersManager>(root, "MixersManager").uiMixerGroup = new AudioMixerGroup { name = "UI" };

            ThemeParkMusicManager parkMusic = Child<ThemeParkMusicManager>(root, "ThemeParkMusicManager");
            // The park tracks all play at volume 1, while the war tracks step down from 0.8 to
            // 0.6. Each manager gets a fadeTime of 3.
            With(parkMusic, "fadeTime", 3f, "carousel", Music(parkMusic.transform, "carousel", 1f), "smallCrowd", Music(parkMusic.transform, "smallCrowd", 1f),
                "largeCrowd", Music(parkMusic.transform, "largeCrowd", 1f));
            WarMusicManager warMusic = Child<WarMusicManager>(root, "WarMusicManager");
            With(warMusic, "fadeTime", 3f, "smallFactory", Music(warMusic.transform, "smallFactory", 0.8f),
                "bigFactory", Music(warMusic.transform, "bigFactory", 0.7f), "roboticFactory", Music(warMusic.transform, "roboticFactory", 0.6f));
        }

        /// <summary>
        /// A looping music track, silent until a trigger fades it in.
        /// </summary>
        private static AudioSource Music(Transform parent, string name, float volume)
        {
            AudioSource source = Child<AudioSource>(parent, name);
            // The clip carries the same name as the source, such as "carousel".
            source.clip = Clip(name);
            source.loop = true;
            source.volume = volume;
            // Disabled at start, so a track is silent until something enables it.
            source.enabled = false;
            return source;
        }

        private static AudioClip Clip(string name)
        {
            // 44100 samples at 44100 Hz on one channel, not streamed, gives a one-second mono
            // clip. No sample data is written to it here.
            return AudioClip.Create(name, 44100, 1, 44100, false);
        }

        /// <summary>
        /// The icon that promotes the maker's other games.
        /// </summary>
        private static GameObject CrosspromoIcon()
        {
            GameObject icon = UiPrefab("CrosspromoIcon", typeof(Button));
            Text(icon.transform, "label", "More games");
            return icon;
        }

        /// <summary>
        /// The texts the game's translations give (English).
        /// </summary>
        private static TranslationsManager.Translation[] Translations()
        {
            string[] pairs =
            {
                "settings.window.sound", "Sound {0}",
                "upgrade.time.wrap.title", "Time wrap {0} h",
                "upgrade.time.wrap.description", "Collect {0} hours of income at once",
                "iap.promo.value.product.id.hard.coins.promo.small", "-50%",
            };
            // Eight strings give 8 / 2 = 4 entries. Entry i takes pairs[2 * i] as its key and
            // pairs[2 * i + 1] as its text, so i = 1 gives "upgrade.time.wrap.title" with "Time
            // wrap {0} h". Integer division means an odd-length array would drop its last key.
            TranslationsManager.Translation[] translations = new TranslationsManager.Translation[pairs.Length / 2];
            for (int i = 0; i < translations.Length; i++)
            {
                translations[i] = new TranslationsManager.Translation { key = pairs[2 * i], text = pairs[2 * i + 1] };
            }

            return translations;
        }
    }
}
