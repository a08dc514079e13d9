/*
 * Builds WPF MenuItem objects through overloads that set a header alone, or with a command, or
 * with a command and icon, or also a command parameter. It also builds separators, which are
 * ordinary MenuItems marked by an attached property.
 */
using NeatView.Extent;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;

namespace NeatView.Misc
{
    public static class MenuItemFactory
    {
        /// <summary>
        /// 创建一个菜单项，支持标题、图标和命令绑定
        /// </summary>
        /// <param name="header">菜单项显示的文本</param>
        /// <param name="command">绑定的 ICommand</param>
        /// <param name="icon">显示的图标</param>
        /// <returns>构建好的 MenuItem</returns>
        public static MenuItem Create(string header, ICommand command, object icon)
        {
            return new MenuItem
            {
                Header = header,
                Command = command,
                Icon = icon
            };
        }
        /// <summary>
        /// Same as the three-argument overload, but also sets CommandParameter, which the command
        /// receives when it is executed or queried for CanExecute.
        /// </summary>
        public static MenuItem Create(string header, ICommand command, object icon, object commandParameter)
        {
            return new MenuItem
            {
                Header = header,
                Command = command,
                Icon = icon,
                CommandParameter = commandParameter
            };
        }
        /// <summary>
        /// Gives a header-only item, for example a parent whose Items are filled in later.
        /// </summary>
        public static MenuItem Create(string header)
        {
            return new MenuItem
            {
                Header = header
            };
        }
        public static MenuItem Create(string header, ICommand command)
        {
            return new MenuItem
            {
                Header = header,
                Command = command
            };
        }
        public static MenuItem CreateSeparator()
        {
            var item = new MenuItem();
            // No Separator control is used here: the item counts as a separator only through the
            // IsSeparator attached value from ContextMenuExtension.
            ContextMenuExtension.SetIsSeparator(item,true);
            return item;
        }
    }
}
