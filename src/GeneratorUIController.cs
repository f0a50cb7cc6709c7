/*
 * Drives the panel above one generator. Outside building mode it shows the production panel each
 * frame. In building mode it shows the buy panel or the can't-afford panel, depending on whether
 * soft coins cover the next level's price. The production slider fills at income divided by speed
 * per second, and the building visualization resets it to 0 on payout. Holding the buy button runs
 * a self-restarting coroutine that buys a level, refreshes texts and plays effects. The delay
 * between purchases is read from an AnimationCurve at how long the button has been held.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Common.Managers;
using UnityEngine.EventSystems;
using Misc;
using Gameplay.Upgrades;
using Common.GameUI;
using TMPro;
using Managers;

public class GeneratorUIController : MonoBehaviour, IGeneratorUIController
{
	[SerializeField]
	[Header("Canvas Elements:")]
	private CanvasMode canvasMode;

	[SerializeField]
	[Header("Production Mode")]
	private GameObject productionModeContent;
	[SerializeField]
	private TMP_Text productionModeLevelText;
	[SerializeField]
	private Slider productionModeSlider;
	[SerializeField]
	private TMP_Text productionModeIncomeText;

	[SerializeField]
	[Header("Available To Purchase Mode")]
	private GameObject availableToPurchaseModeContent;
	[SerializeField]
	private TMP_Text availableToPurchaseModeLevelText;
	[SerializeField]
	private TMP_Text availableToPurchaseModePriceText;
	[SerializeField]
	private SimpleRepeatButton buyButton;

	[SerializeField]
	[Header("Not Available To Purchase Mode")]
	private GameObject notAvailableToPurchaseModeContent;
	[SerializeField]
	private TMP_Text notAvailableToPurchaseModeLevelText;
	[SerializeField]
	private TMP_Text notAvailableToPurchaseModePriceText;

	/// <summary>
	/// Seconds the buy button has been held. It feeds smoothBuyOut and is reset when the hold ends
	/// or the panel leaves buy mode.
	/// </summary>
	private float _upgradePressTimer = 0.0f;
	private Coroutine _buyOutCoroutine;
	private Gameplay.Upgrades.Generator.Generator _generator;
	private CurrencyManager _currencyManager;
	private GameManager _gameManager;
	private ShopManager _shopManager;
	private double _currentPrice;
	private double _currentIncome;

	private ScaleBump _generatorScaleBumper;
	private BuildingParticles _generatorBuildingParticles;

	[SerializeField]
	private AnimationCurve smoothBuyOut = AnimationCurve.Linear(0, 0, 1, 1);

	private float _buyOutDelay = 1f;

	/// <summary>
	/// Until Init sets _generator, Update does nothing.
	/// </summary>
	public void Init(string generatorId)
	{
		_currencyManager = Manager.Get<CurrencyManager>();
		_gameManager = Manager.Get<GameManager>();
		_shopManager = Manager.Get<ShopManager>();
		_generator = _gameManager.generatorReferences[generatorId].generator;

		//available to purchase state visuals need to be initialized immediately from the start
		UpdateTexts();
	}

	public void SetProductionProgress(int value)
	{
		productionModeSlider.value = value;
	}

	enum CanvasMode { Production, AvailableToPurchase, NotAvailableToPurchase };

	public void SimulatePressBuyButton()
	{
		buyButton.OnPointerDown(new PointerEventData(EventSystem.current));
	}

	public GameObject GetGameObject()
	{
		return gameObject;
	}

	private void Awake()
	{
		buyButton.onFingerDown = (fingerId) => {
			// With the default linear curve a fresh press evaluates at 0, so the second purchase
			// follows after a zero-second wait.
			_buyOutDelay = smoothBuyOut.Evaluate(_upgradePressTimer);
			_buyOutCoroutine = StartCoroutine(SmoothBuyUpgrade());
		};

		buyButton.onFingerUp = (fingerId) => {
			// Only stops the loop if one was started. The stored handle is the latest iteration
			// because SmoothBuyUpgrade overwrites it each cycle.
			if (_buyOutCoroutine != null)
			{
				_upgradePressTimer = 0.0f;
				StopCoroutine(_buyOutCoroutine);
				return;
			}
		};
	}

	private void Update()
	{
		if (_generator == null)
		{
			return;
		}

		// The mode is recomputed every frame, so the serialized canvasMode value is overwritten
		// once a generator is set.
		if (!_gameManager.buildingMode)
		{
			canvasMode = CanvasMode.Production;
		}
		else
		{
			_currentPrice = _generator.config.GetGeneratorPriceForNextLevel();

			if (_currentPrice <= _currencyManager.softCoins)
			{
				canvasMode = CanvasMode.AvailableToPurchase;
			}
			else
			{
				canvasMode = CanvasMode.NotAvailableToPurchase;
			}
		}

		switch (canvasMode)
		{
			case CanvasMode.Production:
				UpdateProduction();
				break;
			case CanvasMode.AvailableToPurchase:
				UpdateAvailableToPurchase();
				break;
			case CanvasMode.NotAvailableToPurchase:
				UpdateNotAvailableToPurchase();
				break;
		}
	}

	private void UpdateProduction()
	{
		// A generator not yet bought hides all three panels outside building mode.
		if (_generator.config.level == 0)
		{
			if (availableToPurchaseModeContent.activeSelf)
			{
				availableToPurchaseModeContent.SetActive(false);
			}

			if (notAvailableToPurchaseModeContent.activeSelf)
			{
				notAvailableToPurchaseModeContent.SetActive(false);
			}

			if (productionModeContent.activeSelf)
			{
				productionModeContent.SetActive(false);
			}
		}
		else
		{
			// Runs once on entering production mode. It cancels any hold-to-buy loop still running
			// and restores the buy panel's scale.
			if (!productionModeContent.activeSelf)
			{
				availableToPurchaseModeContent.SetActive(false);
				notAvailableToPurchaseModeContent.SetActive(false);
				productionModeContent.SetActive(true);

				if (_buyOutCoroutine != null)
				{
					_upgradePressTimer = 0.0f;
					availableToPurchaseModeContent.transform.localScale = Vector3.one;
					StopCoroutine(_buyOutCoroutine);
				}
			}

			_currentIncome = _generator.config.GetIncomeAmount();
			productionModeLevelText.text = _generator.config.level.ToString();
			productionModeSlider.maxValue = (float)_currentIncome;
			// Example: income 10 and speed 2 add 5 per second, so the slider reaches its maximum
			// of 10 after 2 seconds, matching one cycle.
			productionModeSlider.value += (float)_currentIncome / _generator.config.speed * Time.deltaTime;
			productionModeIncomeText.text = _currentIncome.ToFormattedString("0.00");
		}
	}

	private void UpdateAvailableToPurchase()
	{
		if (buyButton.pressed)
		{
			// Holding longer moves further along the curve; with the default linear curve, a 0.5 s
			// hold gives a 0.5 s delay.
			_upgradePressTimer += Time.deltaTime;
			_buyOutDelay = smoothBuyOut.Evaluate(_upgradePressTimer);
		}

		// Texts are written only when entering this mode. During a hold, SmoothBuyUpgrade keeps
		// them current through UpdateTexts.
		if (availableToPurchaseModeContent.activeSelf)
		{
			return;
		}

		availableToPurchaseModeContent.SetActive(true);
		notAvailableToPurchaseModeContent.SetActive(false);
		productionModeContent.SetActive(false);
		availableToPurchaseModeLevelText.text = _generator.config.level.ToString();
		availableToPurchaseModePriceText.text = _currentPrice.ToFormattedString("0.00");
	}

	private void UpdateNotAvailableToPurchase()
	{
		if (notAvailableToPurchaseModeContent.activeSelf)
		{
			return;
		}

		// Running out of coins mid-hold lands here, which ends the purchase loop.
		if (_buyOutCoroutine != null)
		{
			_upgradePressTimer = 0.0f;
			availableToPurchaseModeContent.transform.localScale = Vector3.one;
			StopCoroutine(_buyOutCoroutine);
		}

		availableToPurchaseModeContent.SetActive(false);
		notAvailableToPurchaseModeContent.SetActive(true);
		productionModeContent.SetActive(false);
		notAvailableToPurchaseModeLevelText.text = _generator.config.level.ToString();
		notAvailableToPurchaseModePriceText.text = _currentPrice.ToFormattedString("0.00");
	}

	IEnumerator SmoothBuyUpgrade()
	{
		_shopManager.BuyGenerator(_generator.config.id);
		UpdateTexts();

		if (_generatorScaleBumper == null)
		{
			_generatorScaleBumper = transform.parent.GetComponentInChildren<ScaleBump>();
		}

		if (_generatorScaleBumper != null)
		{
			_generatorScaleBumper.Bump();
		}

		if (_generatorBuildingParticles == null)
		{
			_generatorBuildingParticles = transform.parent.GetComponentInChildren<BuildingParticles>();
		}

		if (_generatorBuildingParticles != null)
		{
			_generatorBuildingParticles.Play();
		}

		// The delay is read when the wait begins, so curve updates made during this wait only
		// affect the next gap.
		yield return new WaitForSeconds(_buyOutDelay);

		// Storing the new handle lets finger-up and mode changes stop the current iteration.
		_buyOutCoroutine = StartCoroutine(SmoothBuyUpgrade());
	}

	public void UpdateTexts()
	{
		// All three panels get the same level and price, so whichever panel is shown next is
		// already current.
		string level = _generator.config.level.ToString();
		_currentPrice = _generator.config.GetGeneratorPriceForNextLevel();
		string price = _currentPrice.ToFormattedString("0.00");

		productionModeLevelText.text = level;
		availableToPurchaseModeLevelText.text = level;
		availableToPurchaseModePriceText.text = price;
		notAvailableToPurchaseModeLevelText.text = level;
		notAvailableToPurchaseModePriceText.text = price;
	}
}
