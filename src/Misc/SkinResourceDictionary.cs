/*
 * A resource dictionary that takes its XAML only when its name equals AppSkin's current skin and
 * otherwise clears itself. Setting SkinSource reapplies that check through UpdateSource.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace NeatView.Misc
{
    /// <summary>
    /// 皮肤资源字典
    /// </summary>
    public class SkinResourceDictionary : ResourceDictionary
    {
        private Uri _source;
        private string _name;

        public SkinResourceDictionary(string name)
        {
            _name = name;
        }

        public Uri SkinSource
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;
                UpdateSource();
            }
        }
        public void UpdateSource()
        {
            if (AppSkin.Current.Skin == _name) 
            { 
                Source = _source;
                return;
            }
            // Clearing leaves the dictionary merged but empty, so lookups fall through to other
            // dictionaries.
            Clear();
        }
    }
}
