/*
 * Base class for clickable widget items that show or hide themselves according to sign-in state.
 * The constructor subscribes to the shared authentication service's sign-in and sign-out events,
 * so Dispose must be called to detach them again. Those events and initialization each recompute
 * DesiredVisibility through the overridable DetermineVisibility. When the value flips,
 * DesiredVisibilityChanged is raised so the host panel can react. The panel sets IsActiveItem, and
 * subclasses raise activation requests through the protected helpers.
 */
using BrideDor.PritenoService;
using CalnoVex;
using System;
using System.Windows;
using System.Windows.Controls;
using Button = System.Windows.Controls.Button;

namespace ZallaFen.Widget;

public abstract class WidgetItemBase : Button, IWidgetItem, IDisposable
{
    /// <summary>
    /// A read-only dependency property: only code holding this key, through the internal setter
    /// below, can change IsActiveItem, while bindings and styles can only read it.
    /// </summary>
    private static readonly DependencyPropertyKey IsActiveItemPropertyKey =
        DependencyProperty.RegisterReadOnly(
            nameof(IsActiveItem), typeof(bool), typeof(WidgetItemBase), null);

    public static readonly DependencyProperty IsActiveItemProperty = IsActiveItemPropertyKey.DependencyProperty;

    protected WidgetItemBase()
    {
        AuthService.SignedIn += OnSignedIn;
        AuthService.SignedOut += OnSignedOut;
    }

    protected AuthenticationService AuthService { get; } = AuthenticationService.Current;

    /// <summary>
    /// Starts true, so a first evaluation that also yields true raises no event and leaves
    /// Visibility as it is.
    /// </summary>
    public bool DesiredVisibility { get; private set; } = true;

    public bool IsActiveItem
    {
        get => (bool)GetValue(IsActiveItemProperty);
        internal set => SetValue(IsActiveItemPropertyKey, value);
    }

    public event EventHandler? RequestActivate;

    public event EventHandler? RequestDeactivate;

    public event EventHandler? DesiredVisibilityChanged;

    public virtual void Dispose()
    {
        AuthService.SignedIn -= OnSignedIn;
        AuthService.SignedOut -= OnSignedOut;
    }

    protected override void OnInitialized(EventArgs e)
    {
        UpdateDesiredVisibility();

        base.OnInitialized(e);
    }

    protected void OnRequestActivate()
    {
        RequestActivate?.Invoke(this, EventArgs.Empty);
    }

    protected void OnRequestDeactivate()
    {
        RequestDeactivate?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Defaults to the sign-in state. Overrides are re-evaluated at initialization and on every
    /// sign-in and sign-out.
    /// </summary>
    protected virtual bool DetermineVisibility()
    {
        return AuthService.IsSignedIn;
    }

    protected void UpdateDesiredVisibility()
    {
        var oldDesiredVisibility = DesiredVisibility;
        var newDesiredVisibility = DetermineVisibility();
        DesiredVisibility = newDesiredVisibility;

        // Only a real change raises the event and touches Visibility, and the event fires before
        // Visibility switches to Visible or Collapsed.
        if (newDesiredVisibility != oldDesiredVisibility)
        {
            DesiredVisibilityChanged?.Invoke(this, EventArgs.Empty);
            Visibility = newDesiredVisibility ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    private void OnSignedIn(object? sender, SignedInEventArgs e)
    {
        UpdateDesiredVisibility();
    }

    private void OnSignedOut(object? sender, EventArgs e)
    {
        UpdateDesiredVisibility();
    }

    protected void TrackUIAction(string eventName)
    {
        AppInsights.TrackEvent(ProductMetricsType.UserAction, eventName, ProductMetricsLocation.TaskBarAvatar);
    }
}
