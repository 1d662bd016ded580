/*
 * Theme contract holding the current theme name, reacting to skin changes and applying skins.
 */
namespace MelnoNor.Trading.Components.WPF.SkinSupport
{
	public interface IThemeSupport
	{
		string CurrentTheme { get; set; }

		void OnSkinChanged(ThemeChangedEventArgs e);

		void ApplySkin();
	}
}
