/*
 * Declares resource dictionaries through assembly-level attributes and merges them into the
 * application's resources. LoadAssemblyResources reads an assembly's plain ResourcePath attributes
 * and loads each XAML dictionary at once. It then reads SkinResourcePath attributes and wraps each
 * one in a SkinResourceDictionary, which holds content only while its skin is the current one. It
 * also registers each skin name with AppSkin. Paths are given relative to the declaring assembly
 * and are turned into component URIs.
 */
using NeatView.Controls;
using NeatView.Views;
using System;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace NeatView.Misc
{
    /// <summary>
    /// 声明资源字典路径（支持多次声明）
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ResourcePath : Attribute
    {
        public string Path { get; }
        public ResourcePath(string path)
        {
            Path = path;
        }
    }

    /// <summary>
    /// 声明资源字典路径（支持多次声明）
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class SkinResourcePath : ResourcePath
    {
        /// <summary>
        /// Skin name compared with AppSkin's current skin to decide whether the dictionary is
        /// filled.
        /// </summary>
        public string Name { get; }
        public SkinResourcePath(string name,string path) : base(path)
        {
            Name = name;
        }
    }
    public static class ResourceLoader
    {
        /// <summary>
        /// 自动加载指定程序集中标注了 [ResourcePath] 的资源字典
        /// </summary>
        public static void LoadAssemblyResources(Assembly assembly)
        {
            // Regular dictionaries are merged before skin dictionaries, and WPF checks later
            // merged dictionaries first, so a skin dictionary wins over a regular one when both
            // define the same key.
            LoadRegularResources(assembly);
            LoadSkinResources(assembly);
        }

        /// <summary> 
        /// 加载皮肤相关资源 
        /// </summary>  
        private static void LoadSkinResources(Assembly assembly)
        {
            var attrs = assembly.GetCustomAttributes(typeof(SkinResourcePath), false).OfType<SkinResourcePath>();
            foreach (var attr in attrs)
            {
                // For an assembly named Foo and Path "Themes/Dark.xaml", this gives
                // "/Foo;component/Themes/Dark.xaml".
                string path = "/" + assembly.GetName().Name + ";component/" + attr.Path;

                var uri = new Uri(path, UriKind.Relative);

                // Setting SkinSource runs UpdateSource, so the dictionary loads now if this skin
                // is current and stays empty otherwise. It is merged either way.
                Application.Current.Resources.MergedDictionaries.Add(new SkinResourceDictionary(attr.Name) {SkinSource=uri});
                // Each declared skin name is registered once per attribute, right after its
                // dictionary is merged.
                AppSkin.Current.RegisterSkin(attr.Name);
            }
        }
        /// <summary>      
        /// 加载非皮肤相关资源 
        /// </summary> 
        private static void LoadRegularResources(Assembly assembly)
        {
            // SkinResourcePath derives from ResourcePath; its declarations are left to the skin pass.
            var attrs = assembly.GetCustomAttributes(typeof(ResourcePath), false).OfType<ResourcePath>().Where(a => !(a is SkinResourcePath));
            foreach (var attr in attrs)
            {
                string path = "/" + assembly.GetName().Name + ";component/" + attr.Path;

                var uri = new Uri(path, UriKind.Relative);
                // Unlike skin dictionaries, these are parsed and filled immediately, whatever the
                // current skin.
                var res = Application.LoadComponent(uri) as ResourceDictionary;

                Application.Current.Resources.MergedDictionaries.Add(res);
            }
        }
    }
}
