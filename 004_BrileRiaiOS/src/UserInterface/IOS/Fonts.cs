/*
 * Shared UIFont instances for the iOS interface, all Gotham faces at fixed point sizes, created
 * once by static initializers and reused everywhere. UIKit returns null for a face name that isn't
 * registered with the app.
 */
using UIKit;

namespace BrileRia.iOS.UserInterface
{
	public static class Fonts
	{
		public static readonly UIFont CookwareChooserButton = UIFont.FromName("Gotham-Bold", 20);
		public static readonly UIFont Search = UIFont.FromName("Gotham", 15);
		public static readonly UIFont Button = UIFont.FromName("Gotham-Bold", 13);
		public static readonly UIFont Default = UIFont.FromName(Names.Normal, 14);
		public static readonly UIFont DefaultBold = UIFont.FromName(Names.Bold, 14);
		public static readonly UIFont DialogTitle = UIFont.FromName("Gotham-Bold", 20);
		public static readonly UIFont SettingTitle = UIFont.FromName(Names.Bold, 16);
		public static readonly UIFont SettingTitleMinor = UIFont.FromName(Names.Bold, 13);
		public static readonly UIFont RecipeEntityTitle = UIFont.FromName(Names.Normal, 18);
		public static readonly UIFont RecipePartEntitySubTitle = UIFont.FromName("Gotham-Book", 18);

		/// <summary>
		/// Tile label pairs: regular and compact sizes, each with a smaller Aux companion.
		/// </summary>
		public static readonly UIFont RecipeTileLabelRegular = UIFont.FromName(Names.Medium, 14);
		public static readonly UIFont RecipeTileLabelAuxRegular = UIFont.FromName(Names.Medium, 11);
		public static readonly UIFont RecipeTileLabelCompact = UIFont.FromName(Names.Medium, 9);
		public static readonly UIFont RecipeTileLabelAuxCompact = UIFont.FromName(Names.Medium, 8);

		/// <summary>
		/// Face names shared by the fields above; several fields still spell the same names as
		/// literals, so renaming a face means changing both.
		/// </summary>
		public static class Names
		{
			public const string Normal = "Gotham-Book";
			public const string Medium = "Gotham-Medium";
			public const string Bold = "Gotham-Bold";
		}
	}
}
