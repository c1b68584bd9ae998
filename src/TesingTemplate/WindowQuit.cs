/*
 * Quit confirmation window whose action closes the application.
 */
using GameFramework.UI;
using UnityEngine;

namespace TesingTemplate
{
	public class WindowQuit : WindowBase
	{
		public void ActionQuit()
		{
			Application.Quit();
		}
	}
}
