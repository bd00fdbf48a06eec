/*
 * Stacks widget items vertically and switches between an expanded state and a collapsed state. In
 * the expanded state every item is shown; in the collapsed state only the active item remains.
 * Expansion, the active item and each item's desired visibility all feed UpdateItemsVisibility,
 * which sets the private IsHidden attached property and IsActiveItem on the children. The IsHidden
 * handler gives hidden items zero opacity and a zero layout scale, so they take no space in
 * measure and arrange. While the panel is visible, an expand or collapse also plays a storyboard
 * that animates those same values together with the spacing. OnInitialized must run first to give
 * each child its ScaleTransform.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ZallaFen.Widget;

public class WidgetItemsPanel : Panel
{
    /// <summary>
    /// The gap placed between consecutive children that have non-zero height. The expand animation
    /// drives this value temporarily.
    /// </summary>
    public static readonly DependencyProperty SpacingProperty =
        DependencyProperty.Register(nameof(Spacing), typeof(double), typeof(WidgetItemsPanel),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

    public static readonly DependencyProperty ReverseOrderProperty =
        DependencyProperty.Register(nameof(ReverseOrder), typeof(bool), typeof(WidgetItemsPanel),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange));

    /// <summary>
    /// The change handler recomputes hidden state before animating, so the animation runs on top of
    /// the final base values.
    /// </summary>
    public static readonly DependencyProperty IsExpandedProperty =
        DependencyProperty.Register(nameof(IsExpanded), typeof(bool), typeof(WidgetItemsPanel),
            new PropertyMetadata(OnIsExpandedChanged));

    public static readonly DependencyProperty ActiveItemProperty =
        DependencyProperty.Register(nameof(ActiveItem), typeof(IWidgetItem), typeof(WidgetItemsPanel),
            new FrameworkPropertyMetadata(null, OnActiveItemChanged));

    /// <summary>
    /// Kept private so only this panel marks children hidden. The handler assumes the child's
    /// LayoutTransform is the ScaleTransform installed in OnInitialized.
    /// </summary>
    private static readonly DependencyProperty IsHiddenProperty =
        DependencyProperty.RegisterAttached("IsHidden", typeof(bool), typeof(WidgetItemsPanel),
            new PropertyMetadata(false, OnIsHiddenChanged));

    public static readonly DependencyProperty ItemToolTipPlacementProperty =
        DependencyProperty.Register(nameof(ItemToolTipPlacement), typeof(PlacementMode), typeof(WidgetItemsPanel),
            new PropertyMetadata(PlacementMode.Right, OnItemToolTipPlacementChanged));

    /// <summary>
    /// Shared by every opacity, scale and spacing animation, so all parts of an expand or collapse
    /// start and finish together.
    /// </summary>
    private static readonly TimeSpan ExpandCollapseDuration = TimeSpan.FromSeconds(0.25);

    private static readonly IEasingFunction ExpandCollapseEase =
        new ExponentialEase { EasingMode = EasingMode.EaseInOut, Exponent = 3 };

    private static readonly PropertyPath OpacityPropertyPath = new(UIElement.OpacityProperty);

    private static readonly PropertyPath SpacingPropertyPath = new(SpacingProperty);

    private static readonly PropertyPath ScaleXPropertyPath =
        new("(FrameworkElement.LayoutTransform).(ScaleTransform.ScaleX)");

    private static readonly PropertyPath ScaleYPropertyPath =
        new("(FrameworkElement.LayoutTransform).(ScaleTransform.ScaleY)");

    /// <summary>
    /// Set at the end of OnInitialized. Until then, visibility updates and animations do nothing,
    /// because children do not yet have the ScaleTransform they rely on.
    /// </summary>
    private bool _itemsInitialized;

    public double Spacing
    {
        get => (double)GetValue(SpacingProperty);
        set => SetValue(SpacingProperty, value);
    }

    public bool ReverseOrder
    {
        get => (bool)GetValue(ReverseOrderProperty);
        set => SetValue(ReverseOrderProperty, value);
    }

    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }

    private static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((WidgetItemsPanel)d).OnIsExpandedChanged();
    }

    private void OnIsExpandedChanged()
    {
        UpdateItemsVisibility();

        // Off-screen changes skip the storyboard and take the base values at once.
        if (IsVisible)
        {
            PlayExpandCollapseAnimation();
        }
    }

    public IWidgetItem? ActiveItem
    {
        get => (IWidgetItem?)GetValue(ActiveItemProperty);
        set => SetValue(ActiveItemProperty, value);
    }

    private static void OnActiveItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((WidgetItemsPanel)d).OnActiveItemChanged();
    }

    private void OnActiveItemChanged()
    {
        UpdateItemsVisibility();
    }

    private static bool GetIsHidden(UIElement element) => (bool)element.GetValue(IsHiddenProperty);

    private static void SetIsHidden(UIElement element, bool value) => element.SetValue(IsHiddenProperty, value);

    private static void OnIsHiddenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var element = (FrameworkElement)d;

        // The only reason for handling IsHidden attached property is to disable interaction with hidden items.
        // The hidden items are visible so that styles that rely on visibility can still work, but we need to prevent them from being clickable, activatable, show tooltips, etc.

        if ((bool)e.NewValue)
        {
            // Make the item fully transparent, matching the end of the collapse animation.
            element.Opacity = 0;

            // Disabling also stops the item from taking focus. ClearValue later restores any
            // inherited or styled value instead of forcing true.
            element.IsEnabled = false;// disable focus

            // Scale the entire element to zero to prevent the item from being clickable and showing tooltips
            var scaleTransform = (ScaleTransform)element.LayoutTransform;
            // A zero layout scale gives the item zero desired size, so measure and arrange give it
            // no height and no spacing.
            scaleTransform.ScaleX = 0;
            scaleTransform.ScaleY = 0;
        }
        else
        {
            element.ClearValue(UIElement.OpacityProperty);
            element.ClearValue(UIElement.IsEnabledProperty);

            // Restore the element's full scale
            var scaleTransform = (ScaleTransform)element.LayoutTransform;
            scaleTransform.ScaleX = 1;
            scaleTransform.ScaleY = 1;
        }
    }

    public PlacementMode ItemToolTipPlacement
    {
        get => (PlacementMode)GetValue(ItemToolTipPlacementProperty);
        set => SetValue(ItemToolTipPlacementProperty, value);
    }

    private static void OnItemToolTipPlacementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((WidgetItemsPanel)d).ApplyItemToolTipPlacement();
    }

    private void ApplyItemToolTipPlacement()
    {
        var placement = ItemToolTipPlacement;

        // Runs at initialization and on every placement change, so each existing child gets the
        // same tooltip placement.
        foreach (UIElement child in InternalChildren)
        {
            ToolTipService.SetPlacement(child, placement);
        }
    }

    protected override bool HasLogicalOrientation => true;
    protected override Orientation LogicalOrientation => Orientation.Vertical;

    protected override void OnInitialized(EventArgs e)
    {
        base.OnInitialized(e);

        // Every child must be a FrameworkElement. The fresh ScaleTransform is what the IsHidden
        // handler and the scale animations target.
        foreach (FrameworkElement child in InternalChildren)
        {
            child.RenderTransformOrigin = new Point(0.5, 0.5);
            child.LayoutTransform = new ScaleTransform(1.0, 1.0);

            if (child is IWidgetItem item)
            {
                item.DesiredVisibilityChanged += OnItemDesiredVisibilityChanged;
            }
        }

        // The flag is set before the first visibility pass so that pass is not skipped.
        _itemsInitialized = true;
        ApplyItemToolTipPlacement();
        UpdateItemsVisibility();
    }

    protected override Size MeasureOverride(Size constraint)
    {
        Size desiredSize = default;

        var children = InternalChildren;

        var spacing = Spacing;
        var hasItem = false;

        var innerConstraint = constraint;
        // Children are measured with unlimited height, so each reports its natural height.
        innerConstraint.Height = double.PositiveInfinity;

        for (int i = 0, count = children.Count; i < count; i++)
        {
            UIElement child = children[i];
            if (child == null) continue;

            child.Measure(innerConstraint);
            Size childDesiredSize = child.DesiredSize;

            // Zero-height children, including hidden ones, add no spacing. Example: heights 20, 0
            // and 30 with spacing 5 give 5+20 + 0 + 5+30 = 60.
            var hasChild = childDesiredSize.Height > 0;
            if (hasChild && !hasItem)
            {
                hasItem = true;
            }

            desiredSize.Width = Math.Max(desiredSize.Width, childDesiredSize.Width);
            desiredSize.Height += (hasChild ? spacing : 0) + childDesiredSize.Height;
        }

        // One leading spacing is removed, so the example above ends at 55: the gaps fall only
        // between visible items.
        desiredSize.Height -= hasItem ? spacing : 0;

        return desiredSize;
    }

    protected override Size ArrangeOverride(Size arrangeSize)
    {
        var children = InternalChildren;

        var finalRect = new Rect(arrangeSize);

        var previousHeight = 0.0;
        var offset = Spacing;
        var reverse = ReverseOrder;

        // In reverse order the same stacking runs from the last child to the first, so the last
        // child sits at the top.
        var start = reverse ? children.Count - 1 : 0;
        var end = reverse ? -1 : children.Count;
        var increment = reverse ? -1 : 1;

        for (int i = start; i != end; i += increment)
        {
            var child = children[i];
            if (child is null) continue;

            // Each child starts where the previous one ended plus its spacing. Example: heights
            // 20, 0 and 30 with spacing 5 place the children at Y = 0, 25 and 25, which matches
            // the measured 55.
            finalRect.Y += previousHeight;
            previousHeight = child.DesiredSize.Height;
            finalRect.Height = previousHeight;
            // Children are stretched to the panel width, or to their own width if they are wider.
            finalRect.Width = Math.Max(arrangeSize.Width, child.DesiredSize.Width);

            if (finalRect.Height > 0)
            {
                previousHeight += offset;
            }

            child.Arrange(finalRect);
        }

        return arrangeSize;
    }

    // Mark or unmark the active item as hidden depending on the panel's expanded state and the active item.
    // When the panel is expanded, all items are visible and not hidden. When the panel is collapsed, only the active item is visible and not hidden; other items are hidden.
    // Item animations rely on the IsHidden attached property.
    // Item check status relies on the IsActiveItem property.

    private void UpdateItemsVisibility()
    {
        if (!_itemsInitialized) return;

        var children = InternalChildren;
        var expanded = IsExpanded;
        // Chooses the active item once for the whole pass, so exactly one child stays unhidden
        // when the panel is collapsed.
        var activeItem = GetActualActiveItem();

        for (int i = 0, count = children.Count; i < count; i++)
        {
            UIElement child = children[i];
            if (child == null) continue;

            // A child is hidden only when the panel is collapsed and the child is not the active
            // item.
            SetIsHidden(child, !(expanded || (child == activeItem)));

            if (child is WidgetItemBase widgetItem)
            {
                widgetItem.IsActiveItem = widgetItem == activeItem;
            }
        }
    }

    // Get the actual active item, which is either the explicitly set active item or the first item if no item is explicitly set as active
    private IWidgetItem? GetActualActiveItem()
    {
        var children = InternalChildren;
        var activeItem = ActiveItem;
        // An explicitly set active item that does not want to be shown is ignored, and the first
        // visible item is used instead.
        if (activeItem is { DesiredVisibility: false })
        {
            activeItem = null;
        }

        if (activeItem == null)
        {
            // Each child scanned is cast to IWidgetItem, so the panel's children are expected to
            // implement it. If no child is visible, the result is null.
            for (int i = 0; i < children.Count; i++)
            {
                var child = (IWidgetItem)children[i];
                if (child.DesiredVisibility)
                {
                    return child;
                }
            }
        }

        return activeItem;
    }

    // Update items visibility when an item desired visibility changes
    private void OnItemDesiredVisibilityChanged(object? sender, EventArgs e)
    {
        UpdateItemsVisibility();
    }

    // Play an animation when expanding and collapsing the panel.
    // The animation is a combination of several sub animations:
    // - The spacing between items is animated to animate widgets' positions in the panel.
    // - Each item's opacity, x-scale, and y-scale are animated to animate the expand/collapse.

    private void PlayExpandCollapseAnimation()
    {
        // The whole storyboard targets the ScaleTransforms installed at initialization, so nothing
        // plays before then.
        if (!_itemsInitialized) return;

        var expanded = IsExpanded;
        var activeItem = GetActualActiveItem();

        // FillBehavior.Stop means that when the storyboard ends, every animated value falls back
        // to its base value. For items, that base value was already set by the IsHidden handler.
        var sb = new Storyboard { FillBehavior = FillBehavior.Stop };

        foreach (FrameworkElement item in InternalChildren)
        {
            // The active item is visible in both states, so it is not animated.
            if (item == activeItem) continue;

            var opacityAnimation = CreateAnimation(expanded ? 0 : 1, expanded ? 1 : 0, ExpandCollapseDuration,
                ExpandCollapseEase);
            Storyboard.SetTarget(opacityAnimation, item);
            Storyboard.SetTargetProperty(opacityAnimation, OpacityPropertyPath);
            sb.Children.Add(opacityAnimation);

            var scaleXAnimation = CreateAnimation(expanded ? 0 : 1, expanded ? 1 : 0, ExpandCollapseDuration,
                ExpandCollapseEase);
            Storyboard.SetTarget(scaleXAnimation, item);
            Storyboard.SetTargetProperty(scaleXAnimation, ScaleXPropertyPath);
            sb.Children.Add(scaleXAnimation);

            var scaleYAnimation = CreateAnimation(expanded ? 0 : 1, expanded ? 1 : 0, ExpandCollapseDuration,
                ExpandCollapseEase);
            Storyboard.SetTarget(scaleYAnimation, item);
            Storyboard.SetTargetProperty(scaleYAnimation, ScaleYPropertyPath);
            sb.Children.Add(scaleYAnimation);
        }

        // Spacing runs from 0 to 5 when expanding and from 5 back to 0 when collapsing. It then
        // returns to the Spacing property's own value.
        var animation = CreateAnimation(expanded ? 0 : 5, expanded ? 5 : 0, ExpandCollapseDuration, ExpandCollapseEase);
        Storyboard.SetTarget(animation, this);
        Storyboard.SetTargetProperty(animation, SpacingPropertyPath);
        sb.Children.Add(animation);

        sb.Begin();
    }

    private static DoubleAnimationBase CreateAnimation(double fromValue,
        double toValue,
        TimeSpan duration,
        IEasingFunction easingFunction)
    {
        return new DoubleAnimation(fromValue, toValue, duration) { EasingFunction = easingFunction };
    }
}
