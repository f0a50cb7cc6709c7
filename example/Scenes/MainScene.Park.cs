/*
 * Builds the park world: the camera, then a config, a holder and a building prefab for each
 * Generators entry, then floors, effects, mine shafts, the intruder, customers and tap targets.
 * Everything the managers need is gathered into a Park. BuildPark's loop fills configs, holders
 * and visualizations together, so index i in each list is Generators[i], and BuildFloors relies on
 * that when it reads park.holders[i]. A generator's Kind picks the components its building gets,
 * and its Panel picks the UI controller on its panel prefab, or no panel at all. Many private
 * fields of game components are set by name through With.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Gameplay.Customers;
using Common.GameUI;
using Gameplay;
using Gameplay.Audio;
using Gameplay.Customers;
using Gameplay.Intruders;
using Gameplay.TapEvents;
using Gameplay.Upgrades;
using Gameplay.Upgrades.GeneratorVisualization;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Example.Scenes.Build;

namespace Example.Scenes
{
    public static partial class MainScene
    {
        /// <summary>
        /// Visualization switches on this value to pick the building's components. Tap also marks
        /// that generator's floor config as the tap generator.
        /// </summary>
        private enum Kind { Building, Tap, Attacker, Enemy, AutoClaimer, Soft }

        /// <summary>
        /// Picks the controller PanelPrefab puts on the generator's panel. None gives the holder no
        /// panel prefab at all (Golem and Fountain).
        /// </summary>
        private enum Panel { None, ThemePark, Plain, WarTap }

        /// <summary>
        /// One generator of the park: its config data (formulas: income and price = A * level +
        /// B + Base * Multiplier^level), its building and its panel.
        /// </summary>
        private sealed class Gen
        {
            /// <summary>
            /// Names the config, the holder ("&lt;id&gt;Holder"), the building prefab and its buy
            /// button ("&lt;id&gt;Buy"), and selects the music trigger.
            /// </summary>
            public string id;
            public Kind kind;
            public Panel panel;
            /// <summary>
            /// Passed straight to the config's speed.
            /// </summary>
            public float speed;
            /// <summary>
            /// Income formula terms; Config sets the formula's Multiplier to 1. For the tap (A = 1,
            /// B = 1) at level 3, A * level + B gives 4.
            /// </summary>
            public float incomeA;
            public float incomeB;
            /// <summary>
            /// Price formula terms. For the Carousel, Base * Multiplier^level is 5 * 1.15^level,
            /// about 6.61 at level 2.
            /// </summary>
            public float priceBase;
            public float priceMultiplier;
            /// <summary>
            /// True unless cleared. Generators with this false (Tap, Golem, Fountain) get no "Free
            /// lot" sign, and their building space is not hidden after the building appears.
            /// </summary>
            public bool upgradeable = true;
            /// <summary>
            /// Becomes the config's isForFree; the Carousel is the only entry that sets it.
            /// </summary>
            public bool free;
            /// <summary>
            /// The produced resource name. Null becomes an empty string in the config; only GemMine
            /// sets "gems".
            /// </summary>
            public string resource;
            /// <summary>
            /// Becomes the visualization's generatorOutputName, naming another generator's id:
            /// Barracks outputs "Golem", Collector outputs "Carousel". Null becomes an empty
            /// string.
            /// </summary>
            public string output;
            /// <summary>
            /// Shown text: the config's defaultNameOverride and the holder's sign.
            /// </summary>
            public string name;
        }

        /// <summary>
        /// The park's generators, in the order the game lists (and saves) them.
        /// </summary>
        private static readonly Gen[] Generators =
        {
            new Gen { id = "Carousel", name = "Carousel", kind = Kind.Building, panel = Panel.ThemePark, speed = 2, incomeA = 1, priceBase = 5, priceMultiplier = 1.15f, free = true },
            new Gen { id = "IceCream", name = "Ice Cream Stand", kind = Kind.Building, panel = Panel.Plain, speed = 3, incomeA = 4, priceBase = 60, priceMultiplier = 1.15f },
            new Gen { id = "FerrisWheel", name = "Ferris Wheel", kind = Kind.Building, panel = Panel.ThemePark, speed = 5, incomeA = 20, priceBase = 500, priceMultiplier = 1.15f },
            new Gen { id = "RollerCoaster", name = "Roller Coaster", kind = Kind.Building, panel = Panel.Plain, speed = 8, incomeA = 100, priceBase = 4000, priceMultiplier = 1.15f },
            new Gen { id = "GemMine", name = "Gem Mine", kind = Kind.Building, panel = Panel.Plain, speed = 4, incomeA = 1, priceBase = 1500, priceMultiplier = 1.2f, resource = "gems" },
            new Gen { id = "TapGenerator", name = "Tap", kind = Kind.Tap, panel = Panel.WarTap, speed = 1, incomeA = 1, incomeB = 1, priceBase = 10, priceMultiplier = 1.15f, upgradeable = false },
            new Gen { id = "Barracks", name = "Barracks", kind = Kind.Attacker, panel = Panel.Plain, speed = 2, incomeA = 2, priceBase = 300, priceMultiplier = 1.15f, output = "Golem" },
            new Gen { id = "Golem", name = "Golem", kind = Kind.Enemy, panel = Panel.None, speed = 3, incomeB = 50, priceBase = 1, priceMultiplier = 1, upgradeable = false },
            new Gen { id = "Collector", name = "Collector", kind = Kind.AutoClaimer, panel = Panel.Plain, speed = 5, incomeA = 1, priceBase = 2500, priceMultiplier = 1.15f, output = "Carousel" },
            new Gen { id = "Fountain", name = "Fountain", kind = Kind.Soft, panel = Panel.None, speed = 1, priceBase = 1, priceMultiplier = 1, upgradeable = false },
        };

        /// <summary>
        /// What the park hands to the managers.
        /// </summary>
        private sealed class Park
        {
            /// <summary>
            /// Passed on to GeneratorManager; one entry per generator, in table order.
            /// </summary>
            public readonly List<GeneratorConfig> configs = new List<GeneratorConfig>();
            /// <summary>
            /// Passed on to GameManager; each entry links a generator id to its holder and its
            /// building prefab.
            /// </summary>
            public readonly List<GeneratorVisualizationConfig> visualizations = new List<GeneratorVisualizationConfig>();
            /// <summary>
            /// Not handed to any manager here; it lets BuildFloors find each holder's Floor by
            /// index.
            /// </summary>
            public readonly List<GeneratorHolder> holders = new List<GeneratorHolder>();
            public Transform[] mineShafts;
            /// <summary>
            /// The one intruder prefab given to IntrudersManager.
            /// </summary>
            public IntruderLogic intruderPrefab;
        }

        private static Park BuildPark(Transform root)
        {
            Park park = new Park();
            BuildCamera(root);

            // A single particles prefab shared by every Building-kind visualization.
            GameObject particles = Prefab("BuildParticles", typeof(ParticleSystem));
            // The loop index is both the holder's slot on the x axis and, plus one, the building's
            // production line id.
            for (int i = 0; i < Generators.Length; i++)
            {
                Gen gen = Generators[i];
                park.configs.Add(Config(gen));
                GeneratorHolder holder = Holder(root, gen, i);
                park.holders.Add(holder);
                park.visualizations.Add(new GeneratorVisualizationConfig
                {
                    generatorName = gen.id,
                    generatorPositionHolder = holder,
                    visualizationObject = Visualization(gen, i, particles),
                    generatorOutputName = gen.output ?? string.Empty,
                });
            }

            // Must come after the loop, since it reads the holders by index.
            BuildFloors(root, park);
            BuildEffects(root);
            // Holders run from x = 0 to x = 27 (ten generators, 3 apart), so shafts at x = -4 and
            // x = 30 sit just past each end, 6 below the row.
            park.mineShafts = new[] { Go("MineShaftLeft", root).transform, Go("MineShaftRight", root).transform };
            park.mineShafts[0].position = new Vector3(-4, -6, 0);
            park.mineShafts[1].position = new Vector3(30, -6, 0);
            park.intruderPrefab = IntruderPrefab();
            BuildCustomers(root);
            BuildTapTargets(root);
            return park;
        }

        private static GeneratorConfig Config(Gen gen)
        {
            // One config per table row. Both upgrade price formulas are the same for every
            // generator; only id, speed, flags, resource, name, income and generator price differ.
            return new GeneratorConfig
            {
                id = gen.id,
                speed = gen.speed,
                isForFree = gen.free,
                upgradeable = gen.upgradeable,
                generateResourceName = gen.resource ?? string.Empty,
                defaultNameOverride = gen.name,
                incomeFormula = new GeneralFormula { variable_A = gen.incomeA, variable_B = gen.incomeB, variable_Multiplier = 1 },
                softGeneratorPriceFormula = new GeneralFormula { variable_Base = gen.priceBase, variable_Multiplier = gen.priceMultiplier },
                // A soft upgrade costs three generators at the level it needs.
                softUpgradePriceFormula = new SoftUpgradeFormula(new GeneralFormula { variable_B = 3 }),
                eliteUpgradePriceFormula = new GeneralFormula { variable_Base = 10, variable_Multiplier = 2 },
                defaultUpgradeDescriptionOverride = string.Empty,
                defaultEliteUpgradeDescriptionOverride = string.Empty,
            };
        }

        private static GeneratorHolder Holder(Transform root, Gen gen, int index)
        {
            GameObject go = Go(gen.id + "Holder", root);
            // Holders stand 3 apart in table order: Carousel at x = 0, IceCream at 3, and so on to
            // Fountain at 27.
            go.transform.position = new Vector3(index * 3, 0, 0);
            GeneratorHolder holder = Add<GeneratorHolder>(go);
            holder.buildingSpaceTransform = Go("BuildingSpace", go.transform);
            // Only upgradeable generators show a "Free lot" sign on their building space.
            if (gen.upgradeable)
            {
                Text(holder.buildingSpaceTransform.transform, "sign", "Free lot: " + gen.name);
            }

            holder.intruderSpawnTransform = Go("IntruderSpawn", go.transform).transform;
            // Intruders appear 6 below the holder and walk to 1 below it, both in the holder's
            // local space.
            holder.intruderSpawnTransform.localPosition = new Vector3(0, -6, 0);
            holder.intruderDestinationTransform = Go("IntruderDestination", go.transform).transform;
            holder.intruderDestinationTransform.localPosition = new Vector3(0, -1, 0);
            // The building space is hidden after the building spawns only for upgradeable
            // generators; for the others it stays.
            holder.hideBuildingSpaceAfterVisualizationSpawn = gen.upgradeable;
            holder.uiControllerOffsetOverride = true;
            holder.uiControllerOffset = new Vector3(0, 1.5f, 0);
            // Null for Panel.None generators.
            holder.generatorUIControllerPrefab = PanelPrefab(gen);
            // BuildFloors finds this child by the name "Floor", so the name must not change.
            Child<MeshRenderer>(go.transform, "Floor");
            return holder;
        }

        /// <summary>
        /// The building the game spawns when the generator is built (or at once when it is not
        /// upgradeable).
        /// </summary>
        private static GameObject Visualization(Gen gen, int index, GameObject particles)
        {
            // A prefab named after the generator id, with a collider, and further components that
            // depend on its kind.
            GameObject go = Prefab(gen.id);
            Add<BoxCollider>(go);
            switch (gen.kind)
            {
                case Kind.Building:
                    Add<BuildingGeneratorVisualization>(go);
                    Add<BuildingGeneratorAnimation>(go);
                    Add<ScaleBump>(go);
                    With(Add<BuildingParticles>(go), "_particlesPrefab", particles);
                    // One-based: Carousel gets 1, IceCream 2, and so on, unlike the zero-based
                    // table index.
                    Add<ProductionLineEmissionTrigger>(go).generatorID = index + 1;
                    Go("Model", go.transform, typeof(Animator), typeof(ParticleSystem));
                    break;
                case Kind.Tap:
                    TapGeneratorVisualization tap = Add<TapGeneratorVisualization>(go);
                    // A separate collider child for the tap bonus; its component is pointed back
                    // at the tap visualization on the parent.
                    GameObject bonus = Go("TapBonus", go.transform, typeof(BoxCollider));
                    With(Add<TapToGetSoftFromGenerator>(bonus), "tapGeneratorVisualization", tap);
                    break;
                case Kind.Attacker:
                    Add<AttackerGeneratorVisualization>(go);
                    Add<ScaleBump>(go);
                    break;
                case Kind.Enemy:
                    Add<EnemyGeneratorVisualization>(go);
                    break;
                case Kind.AutoClaimer:
                    Add<AutoClaimerGeneratorVisualization>(go);
                    Add<ScaleBump>(go);
                    break;
                // Covers Kind.Soft, the Fountain.
                default:
                    Add<SoftGeneratorVisualization>(go);
                    break;
            }

            // Called for every building, but only five ids get a trigger.
            MusicTrigger(go, gen.id);
            return go;
        }

        /// <summary>
        /// Buildings that start the music when they first appear.
        /// </summary>
        private static void MusicTrigger(GameObject building, string id)
        {
            // Carousel and FerrisWheel start park tracks; Barracks, Collector and GemMine start
            // war tracks, matching the sources BuildManagers creates. Any other id gets no
            // trigger.
            switch (id)
            {
                case "Carousel":
                    With(Child<ThemeParkMusicTrigger>(building.transform, "MusicTrigger"), "trackToTrigger", ThemeParkMusicTrigger.Track.CarouselAndSmallCrowd);
                    break;
                case "FerrisWheel":
                    With(Child<ThemeParkMusicTrigger>(building.transform, "MusicTrigger"), "trackToTrigger", ThemeParkMusicTrigger.Track.LargeCrowd);
                    break;
                case "Barracks":
                    With(Child<WarMusicTrigger>(building.transform, "MusicTrigger"), "trackToTrigger", WarMusicManager.Track.SmallFactory);
                    break;
                case "Collector":
                    With(Child<WarMusicTrigger>(building.transform, "MusicTrigger"), "trackToTrigger", WarMusicManager.Track.BigFactory);
                    break;
                case "GemMine":
                    With(Child<WarMusicTrigger>(building.transform, "MusicTrigger"), "trackToTrigger", WarMusicManager.Track.RoboticFactory);
                    break;
            }
        }

        /// <summary>
        /// The generator's panel over its place: level, income or price, and the buy button.
        /// </summary>
        private static GameObject PanelPrefab(Gen gen)
        {
            // Nothing is built for Panel.None, and the holder keeps a null panel prefab.
            if (gen.panel == Panel.None)
            {
                return null;
            }

            GameObject go = UiPrefab(gen.id + "Panel");
            // The tap panel has only value and level texts, default colors and no buy button.
            if (gen.panel == Panel.WarTap)
            {
                With(Add<WarTapGeneratorUIController>(go), "valueText", Text(go.transform, "valueText"), "levelText", Text(go.transform, "levelText"),
                    "colors", new WarTapGeneratorUIController.GeneratorUIConfig());
                return go;
            }

            SimpleRepeatButton buy;
            // Here the buy button sits directly under the panel, so hiding the mode contents below
            // leaves it visible. The plain panel puts its button inside the purchasable content
            // instead.
            if (gen.panel == Panel.ThemePark)
            {
                ThemeParkGeneratorUIController panel = Add<ThemeParkGeneratorUIController>(go);
                GameObject productionContent = Go("productionModeContent", go.transform);
                buy = BuyButton(go.transform, gen.id);
                GameObject canBuy = Go("availableToPurchaseModeContent", go.transform);
                Text(canBuy.transform, "label", "+ Buy");
                GameObject cannotBuy = Go("notAvailableToPurchaseModeContent", go.transform);
                Text(cannotBuy.transform, "label", "Not enough coins");
                // Build-mode texts are white and normal-mode texts black.
                With(panel, "buyButton", buy, "levelText", Text(go.transform, "levelText"), "valueText", Text(go.transform, "valueText"),
                    "productionModeContent", productionContent, "productionModeSlider", Child<Slider>(productionContent.transform, "productionBar"),
                    "availableToPurchaseModeContent", canBuy, "notAvailableToPurchaseModeContent", cannotBuy,
                    "colors", new ThemeParkGeneratorUIController.GeneratorUIConfig
                    {
                        buildModeLevelFont = Color.white, buildingModePriceFont = Color.white, normalModeLevelFont = Color.black,
                        normalModePriceFont = Color.black,
                    },
                    "smoothBuyOut", BuyOutCurve());
                // All three mode contents start hidden.
                Hide(productionContent.transform, canBuy.transform, cannotBuy.transform);
                return go;
            }

            GeneratorUIController plain = Add<GeneratorUIController>(go);
            Transform production = Go("productionModeContent", go.transform).transform;
            Transform available = Go("availableToPurchaseModeContent", go.transform).transform;
            Transform notAvailable = Go("notAvailableToPurchaseModeContent", go.transform).transform;
            // The button lives inside the purchasable content, so it shows and hides with that
            // mode.
            buy = BuyButton(available, gen.id);
            With(plain, "productionModeContent", production.gameObject, "availableToPurchaseModeContent", available.gameObject,
                "notAvailableToPurchaseModeContent", notAvailable.gameObject, "buyButton", buy, "smoothBuyOut", BuyOutCurve(),
                "productionModeLevelText", Text(production, "levelText"), "productionModeSlider", Child<Slider>(production, "productionBar"),
                "productionModeIncomeText", Text(production, "incomeText"),
                "availableToPurchaseModeLevelText", Text(available, "levelText"), "availableToPurchaseModePriceText", Text(available, "priceText"),
                "notAvailableToPurchaseModeLevelText", Text(notAvailable, "levelText"), "notAvailableToPurchaseModePriceText", Text(notAvailable, "priceText"));
            // Same as the park panel: every mode starts hidden.
            Hide(production, available, notAvailable);
            return go;
        }

        /// <summary>
        /// A panel's modes start hidden; its controller shows the one that applies.
        /// </summary>
        private static void Hide(params Transform[] contents)
        {
            foreach (Transform content in contents)
            {
                content.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The hold-to-buy button, named after its generator (e.g. "CarouselBuy").
        /// </summary>
        private static SimpleRepeatButton BuyButton(Transform parent, string id)
        {
            // The Image here is the main image; the shadow is a child image.
            GameObject go = Go(id + "Buy", parent, typeof(Image));
            Image shadow = Child<Image>(go.transform, "shadow");
            // Both images go gray when pressed. When released, the main image is white and the
            // shadow black.
            With(Add<ThemeparkButtonImagesColorsSwype>(go), "shadowImage", shadow, "mainImage", go.GetComponent<Image>(),
                "shadowDown", Color.gray, "mainDown", Color.gray, "shadowUp", Color.black, "mainUp", Color.white);
            return Add<SimpleRepeatButton>(go);
        }

        /// <summary>
        /// Seconds between purchases while a buy button is held, by the time held so far: slow at
        /// first, then faster.
        /// </summary>
        private static AnimationCurve BuyOutCurve()
        {
            // The keys have zero tangents, so at 0.25 seconds held the delay is midway, 0.25. Past
            // 0.5 seconds it stays at the last key's 0.1.
            return new AnimationCurve(new Keyframe(0, 0.4f), new Keyframe(0.5f, 0.1f));
        }

        private static void BuildCamera(Transform root)
        {
            GameObject bounds = Go("CameraBounds", root, typeof(BoxCollider));
            // x = 13 centers the camera bounds over the holders' row, which spans 0 to 27. The
            // camera is a child of these bounds.
            bounds.transform.position = new Vector3(13, 0, -10);
            GameObject cameraGo = Go("Main Camera", bounds.transform);
            cameraGo.tag = "MainCamera";
            Add<Camera>(cameraGo).orthographic = true;
            Add<CameraSizeByApectRatio>(cameraGo);
            // The pan bounds shrink as the view zooms in. An orthographic size of 3 gives bounds
            // of 30 by 12 and a size of 6 gives 24 by 6, so a size of 4.5 gives about 27 on x.
            With(Add<CameraPan>(cameraGo),
                "boundsXSizeByOrto", new AnimationCurve(new Keyframe(3, 30), new Keyframe(6, 24)),
                "boundsYSizeByOrto", new AnimationCurve(new Keyframe(3, 12), new Keyframe(6, 6)),
                "boundsXSizeByFOV", new AnimationCurve(new Keyframe(40, 30), new Keyframe(80, 20)),
                "boundsYSizeByFOV", new AnimationCurve(new Keyframe(40, 12), new Keyframe(80, 6)));
            Add<CameraShaker>(cameraGo);
        }

        /// <summary>
        /// Each generator's floor changes material as its level grows.
        /// </summary>
        private static void BuildFloors(Transform root, Park park)
        {
            GeneratorFloorChanger changer = Child<GeneratorFloorChanger>(root, "FloorChanger");
            // Four materials, ordered from grass to diamond.
            changer.floorMaterials = new[] { Material("FloorGrass"), Material("FloorStone"), Material("FloorGold"), Material("FloorDiamond") };
            List<GeneratorFloorChanger.GeneratorFloorConfig> floors = new List<GeneratorFloorChanger.GeneratorFloorConfig>();
            for (int i = 0; i < Generators.Length; i++)
            {
                floors.Add(new GeneratorFloorChanger.GeneratorFloorConfig
                {
                    generatorName = Generators[i].id,
                    renderers = new Renderer[] { park.holders[i].transform.Find("Floor").GetComponent<MeshRenderer>() },
                    isTapGenerator = Generators[i].kind == Kind.Tap,
                });
            }

            changer.floorConfigs = floors.ToArray();
        }

        /// <summary>
        /// The production line, whose particles follow the generator count, and the sign that
        /// shows a blocked income.
        /// </summary>
        private static void BuildEffects(Transform root)
        {
            GameObject line = Go("ProductionLine", root);
            // The conveyor's particle system is a child of the line object that carries the
            // controller.
            Go("Conveyor", line.transform, typeof(ParticleSystem));
            Add<ProductionLineController>(line);
            Go("IncomeBlockedSign", root, typeof(Animator), typeof(IncomeBlockedVisualization));
        }

        /// <summary>
        /// The intruder: a golem that walks to a building and blocks it until it is tapped; its
        /// "Die" animation deactivates it.
        /// </summary>
        private static IntruderLogic IntruderPrefab()
        {
            GameObject go = Prefab("Intruder", typeof(BoxCollider));
            NavMeshAgent agent = Add<NavMeshAgent>(go);
            agent.speed = 2;
            // The agent moves at 2 and counts as arrived within 0.1 of its target.
            agent.stoppingDistance = 0.1f;
            GameObject model = Go("GolemModel", go.transform);
            Animator animator = Add<Animator>(model);
            // The behaviour is attached to the "Die" state of the model's Animator, not of the
            // root.
            animator.AddBehaviour("Die", new GolemDieStateMachineBehaviour());
            return Add<IntruderLogic>(go);
        }

        /// <summary>
        /// Customers walk from a mine shaft between the destinations.
        /// </summary>
        private static void BuildCustomers(Transform root)
        {
            GameObject customer = Prefab("Customer", typeof(NavMeshAgent));
            Go("Graphics", customer.transform, typeof(MeshRenderer));
            CustomersController controller = Child<CustomersController>(root, "Customers");
            controller.customerPrefab = Add<CustomerAgentLogic>(customer);
            // Two customers for each of the four destinations made below.
            controller.customersCountPerDestination = 2;
            controller.customerSharedMaterials = new[] { Material("CustomerRed"), Material("CustomerBlue"), Material("CustomerGreen") };
            for (int i = 0; i < 4; i++)
            {
                GameObject destination = Go("CustomersDestination" + (i + 1), controller.transform, typeof(CustomersDestination));
                // Destinations at x = 2, 9, 16 and 23, all 3 below the holders' row.
                destination.transform.position = new Vector3(2 + i * 7, -3, 0);
            }
        }

        /// <summary>
        /// Tap targets that give one unit of a currency each.
        /// </summary>
        private static void BuildTapTargets(Transform root)
        {
            Type[] targets = { typeof(TapToGetSoft), typeof(TapToGetHard), typeof(TapToGetElite), typeof(TapToGetPerSec) };
            foreach (Type target in targets)
            {
                // Each object is named after its type, for example "TapToGetSoft", and carries a
                // collider plus that component.
                Go(target.Name, root, typeof(BoxCollider), target);
            }
        }

        private static Material Material(string name)
        {
            return new Material { name = name };
        }
    }
}
