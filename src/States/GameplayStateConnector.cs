/*
 * Holds the gameplay screen's UI references and turns button clicks into delegate calls that
 * GameplayState assigns. It manages the achievements panel itself. Awake wires every button, and
 * InitAchievementsList fills the panel from the achievement configs. Showing or hiding the panel
 * refreshes each element before firing the panel's animator triggers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Common.Managers;
using Common.Managers.States;
using TMPro;
using Gameplay.Achievements;
using GameUI;

namespace States
{
	public class GameplayStateConnector : UIConnector
	{
		public Transform tabsContent;

		[Header("Alert Icons")]
		public GameObject achievementAlertIcon;

		[Header("Buttons")]
		public Button pauseButton;
		public Button achievementsButton;
		public Button addMoreCoinsButton;
		public Button hideAchievementsListButton;
		public Button softResetButton;

		[Header("Achievements List")]
		public Animator achievementsList;
		public Transform achievementsContent;
		public GameObject achievementElement;

		[Header("Texts")]
		public TMP_Text softMonitor;
		public TMP_Text hardMonitor;
		public TMP_Text eliteMonitor;
		public TMP_Text softPerSecMonitor;
		public TMP_Text mineShaftMonitor;

		public delegate void OnButtonClicked();

		public OnButtonClicked onPauseButtonClicked;
		public OnButtonClicked onAddMOreCoinsButton;
		public OnButtonClicked onSoftResetButtonClicked;

		void Awake()
		{
			// Each delegate is null-checked, so a click before GameplayState assigns its callback
			// does nothing.
			pauseButton.onClick.AddListener	(() => {
				if (onPauseButtonClicked != null)
					onPauseButtonClicked();
			});

			addMoreCoinsButton.onClick.AddListener	(() => {
				if (onAddMOreCoinsButton != null)
					onAddMOreCoinsButton();
			});

			softResetButton.onClick.AddListener	(() => {
				if (onSoftResetButtonClicked != null)
					onSoftResetButtonClicked();
			});

			achievementsButton.onClick.AddListener( () => {
				ShowAchievementsList();
			});

			hideAchievementsListButton.onClick.AddListener( () => {
				HideAchievementsList();
			});
		}

		public void InitAchievementsList()
		{
			AchievementManager achievementManager = Manager.Get<AchievementManager>();

			int index = 0;

			// Creates one element per config, with backgrounds alternating by position: index 0
			// uses the first scroll background, index 1 the second, and index 2 the first again.
			foreach(AchievementsList achievement in achievementManager.configs)
			{
				// Elements
				GameObject newElement = Instantiate(achievementElement, achievementsContent, false);
				newElement.GetComponent<AchievementElement>().Init(achievement);

				// Alternating color
				if (index % 2 == 0)
				{
					newElement.GetComponent<ClickerColorController>().category = ClickerColorManager.ColorCategory.SCROLL_ELEMENT_1_BACKGROUND;
				}
				else
				{
					newElement.GetComponent<ClickerColorController>().category = ClickerColorManager.ColorCategory.SCROLL_ELEMENT_2_BACKGROUND;
				}
				index++;
			}
		}

		public void UpdateAchievementsList(bool keepUpdating)
		{
			// Every child of achievementsContent must carry an AchievementElement, or the
			// GetComponent call yields nothing and the update fails.
			foreach(Transform achievement in achievementsContent)
			{
				achievement.GetComponent<AchievementElement>().UpdateElement (keepUpdating);
			}
		}

		public void ShowAchievementsList()
		{
			if (achievementAlertIcon.activeSelf)
			{
				achievementAlertIcon.SetActive(false);
			}

			// Elements are refreshed with true on show and false on hide, so the flag follows the
			// panel's visibility.
			UpdateAchievementsList(true);

			// Clearing the opposite trigger first keeps a pending Hide from firing after Show when
			// both buttons are pressed in quick succession.
			achievementsList.ResetTrigger("Hide");
			achievementsList.SetTrigger("Show");
		}

		public void HideAchievementsList()
		{
			UpdateAchievementsList(false);

			achievementsList.ResetTrigger("Show");
			achievementsList.SetTrigger("Hide");
		}

		public void ShowAchievementAlertIcon()
		{
			achievementAlertIcon.SetActive(true);
		}
	}
}
