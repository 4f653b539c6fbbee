using System;

namespace Pocket_Drink_Mixer
{
	/// <summary>
	/// The text shown by Help, About.
	/// </summary>
	public class Demo
	{
		public static string getAbout()
		{
			return "Pocket Drink Mixer\n\nYour bartender in your pocket: "
				+ "look drinks up by category, search them by name, glass or ingredient, "
				+ "ask the bartender, and add or update your own.";
		}
	}
}
