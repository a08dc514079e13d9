namespace NeatView.Misc
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// The active skin; setting it makes every merged SkinResourceDictionary load or empty itself.
    /// </summary>
    public class AppSkin
    {
        private readonly List<string> _skins = new List<string>();
        private string _skin;

        public static AppSkin Current { get; } = new AppSkin();

        public string Skin
        {
            get => _skin;
            set
            {
                _skin = value;
                foreach (var dictionary in Application.Current.Resources.MergedDictionaries.OfType<SkinResourceDictionary>())
                {
                    dictionary.UpdateSource();
                }
            }
        }

        /// <summary>
        /// Keeps each skin name once, however many times it is declared.
        /// </summary>
        public void RegisterSkin(string name)
        {
            if (!_skins.Contains(name))
            {
                _skins.Add(name);
            }
        }
    }
}
