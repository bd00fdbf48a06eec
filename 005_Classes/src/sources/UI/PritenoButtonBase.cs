/*
 * Defines an abstract button base that adds corner radius, size, icon, icon style and placement,
 * and a navigation URI to Button. Setting Icon runs a callback that keeps the read-only HasIcon in
 * step, and a click first runs Button's normal handling and then, when NavigateUri is set, passes
 * that URI to Process.Start. It overrides no default style key itself, so each concrete subclass
 * such as SystemButton registers its own.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace PRITENO.UI
{
    public abstract class PritenoButtonBase : Button
    {
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            nameof(CornerRadius), typeof(CornerRadius), typeof(PritenoButtonBase));
        
        /// <summary>
        /// Size defaults to ButtonSize.Medium and IconPlacement below to ButtonIconPlacement.Left;
        /// CornerRadius and IconStyle have no metadata, giving a zero radius and a null style.
        /// </summary>
        public static readonly DependencyProperty SizeProperty = DependencyProperty.Register(
            nameof(Size), typeof(ButtonSize), typeof(PritenoButtonBase), new PropertyMetadata(ButtonSize.Medium));

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            nameof(Icon), typeof(object), typeof(PritenoButtonBase), new PropertyMetadata(OnIconChanged));

        public static readonly DependencyProperty IconStyleProperty = DependencyProperty.Register(
            nameof(IconStyle), typeof(Style), typeof(PritenoButtonBase));

        public static readonly DependencyProperty IconPlacementProperty = DependencyProperty.Register(
            nameof(IconPlacement), typeof(ButtonIconPlacement), typeof(PritenoButtonBase), new PropertyMetadata(ButtonIconPlacement.Left));
        
        /// <summary>
        /// Private key so only this class can change HasIcon; the public field exposes it for
        /// reading and for triggers.
        /// </summary>
        private static readonly DependencyPropertyKey HasIconPropertyKey = DependencyProperty.RegisterReadOnly(
            nameof(HasIcon), typeof(bool), typeof(PritenoButtonBase), null);
        
        public static readonly DependencyProperty HasIconProperty = HasIconPropertyKey.DependencyProperty;
        
        public static readonly DependencyProperty NavigateUriProperty = DependencyProperty.Register(
            nameof(NavigateUri), typeof(Uri), typeof(PritenoButtonBase));
        
        /// <summary>
        /// Protected, since the class is abstract and only subclasses construct it.
        /// </summary>
        protected PritenoButtonBase()
        {
        }
        
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        
        public ButtonSize Size
        {
            get { return (ButtonSize)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        private static void OnIconChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PritenoButtonBase)d).OnIconChanged(e);
        }

        /// <summary>
        /// Any non-null Icon counts, even an empty string; setting Icon back to null clears
        /// HasIcon.
        /// </summary>
        private void OnIconChanged(DependencyPropertyChangedEventArgs e)
        {
            HasIcon = e.NewValue != null;
        }

        public Style IconStyle
        {
            get { return (Style)GetValue(IconStyleProperty); }
            set { SetValue(IconStyleProperty, value); }
        }

        public ButtonIconPlacement IconPlacement
        {
            get { return (ButtonIconPlacement)GetValue(IconPlacementProperty); }
            set { SetValue(IconPlacementProperty, value); }
        }

        public bool HasIcon
        {
            get { return (bool)GetValue(HasIconProperty); }
            private set { SetValue(HasIconPropertyKey, value); }
        }
        
        public Uri NavigateUri
        {
            get { return (Uri)GetValue(NavigateUriProperty); }
            set { SetValue(NavigateUriProperty, value); }
        }
        
        protected override void OnClick()
        {
            // Base handling comes first, so Click handlers and any bound command run before the
            // URI is started.
            base.OnClick();
            if (NavigateUri != null)
            {
                // The URI goes in its Uri.ToString form, which can differ from the escaped
                // original string.
                Process.Start(NavigateUri.ToString());
            }
        }
    }
}
