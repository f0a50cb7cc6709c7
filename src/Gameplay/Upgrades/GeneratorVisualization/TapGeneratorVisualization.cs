/*
 * Turns taps on this object into soft-currency income. Update casts a ray from the main camera on
 * each left-button press, and when it hits this transform with no UI element under the pointer,
 * Tapped raises an INPUT event on the generator that Init looked up by id. Because hp is 1, each
 * input drains it and raises OUTPUT, whose handler pays the boosted income, shows it in a value
 * indicator and resets hp. FixedUpdate starts the upgrades tutorial while the generator is at
 * level 0 and the player can afford the next tap upgrade.
 */
using Common.Audio;
using Common.Managers;
using Common.Managers.Audio;
using Gameplay.Audio;
using Gameplay.Upgrades.GeneratorVisualization;
using Misc;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Gameplay.Upgrades.GeneratorVisualization
{
    public class TapGeneratorVisualization : GeneratorVisualization
    {
        public int hp;
        private Generator.Generator _generator;
        private bool _autoTappingEnabled;
        private CurrencyManager _currencyManager;
        private Managers.GameManager _gameManager;
        private Managers.ShopManager _shopManager;
        private RaycastHit _hit;
        private Ray _ray;

        private bool IsDead => hp <= 0;
        private Camera _mainCamera;
        private Sound sound;

        [SerializeField] private GameSound tapSound = GameSound.BUTTON_CLICK;
        private double _tutorialPrice = 0;

        private void Awake()
        {
            _mainCamera = Camera.main;
        }

        private void Update()
        {
            if (!Input.GetMouseButtonDown(0))
                return;

            _ray = _mainCamera.ScreenPointToRay(Input.mousePosition);
            // Only the first hit within 100 units is compared with this transform, so another
            // collider in front blocks the tap.
            if (!Physics.Raycast(_ray, out _hit, 100))
                return;
            if (_hit.transform != transform)
                return;

            if (IsPointerOverUIObject())
                return;

            Tapped();
        }

        private void FixedUpdate()
        {
            // Nothing runs until Init has assigned the generator and the managers.
            if (_generator == null)
                return;

            if (_generator.config.level != 0)
                return;

            // The tutorial construction is called again on every fixed step while the level is 0
            // and coins cover _tutorialPrice.
            if (!(_currencyManager.softCoins >= _tutorialPrice))
                return;

            Manager.Get<TutorialManager>().ConstructUpgradesTutorialSteps();
        }

        public override void Init(string id, string outputName)
        {
            base.Init(id, outputName);

            _currencyManager = Manager.Get<CurrencyManager>();
            _shopManager = Manager.Get<Managers.ShopManager>();
            _gameManager = Manager.Get<Managers.GameManager>();
            _generator = _gameManager.generatorReferences[id].generator;
            _generator.InitGenerator(InputAction, OutputAction);
            // The price of the next tap upgrade level, e.g. level 0 asks the formula for level 1.
            // It is computed once here and not refreshed afterwards.
            _tutorialPrice =
                Manager.Get<ModelManager>().upgradesModule.GetPriceFormula("soft.tap.upgrade")
                    .GetOutput(_generator.config.level + 1);
            // With one hp, any input of 1 or more raises output at once.
            hp = 1;
        }

        public override void InputAction(int input = 1)
        {
            hp -= input;

            if (IsDead)
                _generator.TriggerEvent(Generator.Generator.Action.OUTPUT);
        }

        public override void OutputAction(int output = 1)
        {
            var incomeAmount = CaluclateIncomeAmount();
            ValueIndicatorPool.get.ShowIndicator(incomeAmount.ToFormattedString("F2"), true);
            _currencyManager.AddSoft(incomeAmount);
            hp = 1;
        }

        private double CaluclateIncomeAmount()
        {
            // The additive boost is applied before the multiplier: an income of 2, a boost of 1
            // and a multiplier of 3 give (2+1)*3 = 9.
            var calculatedAmount = _generator.config.GetIncomeAmount() + _currencyManager.tapIncomeProductionBoost;
            calculatedAmount *= _currencyManager.tapMultiplierBoost;
            return calculatedAmount;
        }

        public override void OnMouseDown()
        {
        }

        private void Tapped()
        {
            _shopManager.tapsGeneratorCount++;
            _generator.TriggerEvent(Generator.Generator.Action.INPUT);
            Manager.Get<AchievementManager>().RegisterEvent(AchievementType.TapsAmount, 1d);
            PlayTapSound();
        }
        
        public override void Block()
        {
        }
        
        public override void Unblock()
        {
        }

        public void EnableAutoTap()
        {
            // Each call toggles the state. The first call runs Tapped after one second and then
            // every 0.1 s, and the next call cancels it. Auto taps skip the raycast and UI checks.
            _autoTappingEnabled = !_autoTappingEnabled;
            if (_autoTappingEnabled)
                InvokeRepeating("Tapped", 1.0f, 0.1f);
            else
                CancelInvoke("Tapped");
        }

        public void PlayTapSound()
        {
            // The sound is built lazily and retried on each play until both ClipsManager and
            // MixersManager are registered. Until then, taps play nothing.
            if (sound == null)
            {
                SetTapSound();
            }

            if (sound != null)
                sound.Play();
        }

        private void SetTapSound()
        {
            if (Manager.Contains<ClipsManager>() && Manager.Contains<MixersManager>())
            {
                sound = new Sound
                {
                    clip = Manager.Get<ClipsManager>().GetClipFor(tapSound.ToSoundName()),
                    mixerGroup = Manager.Get<MixersManager>().uiMixerGroup
                };
            }
        }

        private bool IsPointerOverUIObject()
        {
            bool ret = false;

            // The first touch is tested by its finger id unless it was cancelled. Failing that,
            // the check falls back to the default pointer and pointer ids 0 and 1.
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase != TouchPhase.Canceled)
                    ret = EventSystem.current.IsPointerOverGameObject(touch.fingerId);
            }

            if (!ret)
            {
                ret = EventSystem.current.IsPointerOverGameObject() ||
                      EventSystem.current.IsPointerOverGameObject(0) ||
                      EventSystem.current.IsPointerOverGameObject(1);
            }

            return ret;
        }
    }
}
