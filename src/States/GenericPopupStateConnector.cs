/*
 * Holds inspector references to a popup's left and right buttons, their translated labels, and its
 * title and message, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Managers.States;
using GameUI;
using TMPro;
using Common.Managers;

namespace States
{
	public class GenericPopupStateConnector : UIConnector
	{
		public Button rightButton;
		public Button leftButton;

		public TranslateText rightButtonText;
		public TranslateText leftButtonText;

		public TranslateText message;
		public TranslateText title;
	}
}
