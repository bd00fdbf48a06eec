/*
 * Shows a feature tip view model in a teaching tip. It plays the animated hero image only while
 * open and makes the target's window the owner of the popup's native window. Unlike the carousel
 * popup, it forwards no open or close events to the view model.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;
using XamlAnimatedGif;

namespace ZallaFen.Widget;

public partial class FeatureTip : PRITENO.UI.TeachingTip
{
    private readonly FeatureTipViewModel _vm;
        
    public FeatureTip(FeatureTipViewModel viewModel)
    {
        InitializeComponent();
            
        _vm = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            
        DataContext = _vm;
            
        Opened += OnOpened;
        Closing += OnClosing;
    }
        
    protected override void OnPopupOpened(object sender, EventArgs e)
    {
        base.OnPopupOpened(sender, e);
            
        // The popup's native window becomes owned by the target's window and stays above it.
        // Nothing happens when there is no target or host window.
        if (Target is { } target && Window.GetWindow(target) is { } window)
        {
            SetParent(new WindowInteropHelper(window).Handle);
        }
    }

    private void OnOpened(object sender, EventArgs e)
    {
        // Fix animation
        var animator = AnimationBehavior.GetAnimator(HeroImage);
        // The null check covers an image with no animator yet, and auto start then begins playback
        // once one exists.
        animator?.Play();
        AnimationBehavior.SetAutoStart(HeroImage, true);
    }
        
    private void OnClosing(object sender, EventArgs e)
    {
        var animator = AnimationBehavior.GetAnimator(HeroImage);
        animator?.Pause();
    }

    private void SetParent(IntPtr parent)
    {
        // LayoutRoot's presentation source is the popup's own HwndSource. If it is not connected
        // yet, the owner is left unset.
        if (PresentationSource.FromVisual(LayoutRoot) is HwndSource source)
        {
            PInvoke.SetWindowLongPtr(new HWND(source.Handle), WINDOW_LONG_PTR_INDEX.GWLP_HWNDPARENT, parent);
        }
    }
}
