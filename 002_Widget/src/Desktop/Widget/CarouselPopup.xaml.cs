/*
 * Hosts a multi-page carousel in a teaching tip, with its pages, navigation commands and lifecycle
 * held in the view model passed to the constructor. The opened and closed events go to that view
 * model for metrics and settings. The view itself handles animated image playback, native window
 * ownership, page dots and hyperlink launching. The view model can close the tip by raising its
 * Close event, which clears IsOpen.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Navigation;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;
using XamlAnimatedGif;

namespace ZallaFen.Widget;

public partial class CarouselPopup: PRITENO.UI.TeachingTip
{
    private readonly CarouselPopupViewModel _vm;
        
    public CarouselPopup(CarouselPopupViewModel viewModel)
    {
        InitializeComponent();
            
        _vm = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        _vm.Close += ViewModel_Close;
            
        DataContext = _vm;
            
        Opened += OnOpened;
        Closing += OnClosing;
        Closed += OnClosed;

        // Hyperlinks are wired once at construction. Only Hyperlink inlines placed directly in a
        // page's Content are found, because those placed inside a Span or other container are not
        // walked.
        var hyperlinks = _vm.Pages.SelectMany(x => x.Content).OfType<Hyperlink>();

        foreach (var hyperlink in hyperlinks)
        {
            hyperlink.RequestNavigate += Hyperlink_RequestNavigate;
        }
    }
        
    protected override void OnPopupOpened(object sender, EventArgs e)
    {
        base.OnPopupOpened(sender, e);
            
        // Makes the target's top-level window the owner of the popup's native window, so the popup
        // stacks above that window. Without a target or a hosting window nothing changes.
        if (Target is { } target && Window.GetWindow(target) is { } window)
        {
            SetParent(new WindowInteropHelper(window).Handle);
        }
    }

    private void OnOpened(object sender, EventArgs e)
    {
        // Fix animation
        _vm.HandleOpened();

        // The animator may not exist yet. Turning on auto start covers that case, so playback can
        // still begin once the image has one.
        var animator = AnimationBehavior.GetAnimator(Img);
        animator?.Play();
        AnimationBehavior.SetAutoStart(Img, true);
    }
        
    private void OnClosing(object sender, EventArgs e)
    {
        var animator = AnimationBehavior.GetAnimator(Img);
        // Pausing here pairs with Play on the next opening, so a reopened tip resumes the
        // animation.
        animator?.Pause();
    }

    private void OnClosed(object sender, PRITENO.UI.TeachingTipClosedEventArgs e)
    {
        _vm.HandleClosed();

        // Only the close button reports a "Closed" status here. The Done command reports its own
        // "Done" status before asking the view to close.
        if (e is { Reason: PRITENO.UI.TeachingTipCloseReason.CloseButton })
        {
            _vm.HandleClosedByUser("Closed");
        }
    }

    private void ViewModel_Close(object sender, EventArgs e)
    {
        IsOpen = false;
    }

    private void SetParent(IntPtr parent)
    {
        if (PresentationSource.FromVisual(LayoutRoot) is HwndSource source)
        {
            PInvoke.SetWindowLongPtr(new HWND(source.Handle), WINDOW_LONG_PTR_INDEX.GWLP_HWNDPARENT, parent);
        }
    }

    private void Dot_MouseDown(object sender, MouseButtonEventArgs e)
    {
        // The dot's DataContext is the page it stands for, and other senders are ignored.
        if (sender is FrameworkElement { DataContext: CarouselPopupPage page })
        {
            PageSelector.SelectedItem = page;
        }
    }

    private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
    {
        Process.Start(e.Uri.ToString());
        // Marking the event handled keeps the hyperlink from doing its own navigation once the
        // address has gone to Process.Start.
        e.Handled = true;
    }
}
