/*
 * A WPF user control that exposes its title content and refresh command as dependency properties,
 * so a parent view can set or bind them; each CLR property only wraps GetValue and SetValue on its
 * registered field.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Soltatra.App.Views.Fragments;

public partial class TitleControl : UserControl
{
    public TitleControl() =>
        InitializeComponent();

    public object? TitleContent
    {
        get => GetValue(TitleContentProperty);
        set => SetValue(TitleContentProperty, value);
    }

    public ICommand RefreshCommand
    {
        // Returns null until a command is assigned, because the registration gives no default
        // value.
        get => (ICommand)GetValue(RefreshCommandProperty);
        set => SetValue(RefreshCommandProperty, value);
    }

    /// <summary>
    /// Registered as object, so the title can hold a string or any other content.
    /// </summary>
    public static readonly DependencyProperty TitleContentProperty =
        DependencyProperty.Register(nameof(TitleContent), typeof(object), typeof(TitleControl));

    public static readonly DependencyProperty RefreshCommandProperty =
        DependencyProperty.Register(nameof(RefreshCommand), typeof(ICommand), typeof(TitleControl));
}
