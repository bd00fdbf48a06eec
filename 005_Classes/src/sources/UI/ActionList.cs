/*
 * Defines a context menu whose items get ActionListItem containers and whose margin follows the
 * shadow padding of its template's RootBorder part. The static constructor points default styling
 * at a style keyed by this type, and OnApplyTemplate sets up the margin binding each time a
 * template is applied.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PRITENO.UI
{
    public class ActionList : ContextMenu
    {
        public static readonly DependencyProperty CornerRadiusProperty
            = DependencyProperty.Register(nameof(CornerRadius), typeof(CornerRadius), typeof(ActionList), null);

        /// <summary>
        /// AddOwner shares the property declared on LightDismissManager, so both names refer to one
        /// property and one value per element.
        /// </summary>
        public static readonly DependencyProperty IsLightDismissEnabledProperty
            = LightDismissManager.IsLightDismissEnabledProperty.AddOwner(typeof(ActionList));
        
        static ActionList()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ActionList), new FrameworkPropertyMetadata(typeof(ActionList)));
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public bool IsLightDismissEnabled
        {
            get { return (bool)GetValue(IsLightDismissEnabledProperty); }
            set { SetValue(IsLightDismissEnabledProperty, value); }
        }
        
        private ShadowBorder RootBorder { get; set; }
        
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            RootBorder = GetTemplateChild("RootBorder") as ShadowBorder;
            if (RootBorder != null)
            {
                // Binding Margin to the shadow padding replaces any Margin set locally; if the
                // part is missing or is not a ShadowBorder, Margin keeps its own value.
                SetBinding(MarginProperty, new Binding
                {
                    Path = new PropertyPath(ShadowBorder.ShadowPaddingProperty),
                    Source = RootBorder
                });
            }
        }
        
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ActionListItem();
        }

        /// <summary>
        /// Items that already are ActionListItem are used as their own containers instead of being
        /// wrapped again.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is ActionListItem;
        }
    }
}
