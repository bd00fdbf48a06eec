/*
 * An attached bool property turns on light dismiss for a Popup or ContextMenu. While it is on,
 * each time the element becomes visible it gets a manager, resolved once from the SimpleIoc
 * container and kept in a private attached property, which registers the element; hiding the
 * element unregisters it. Derived classes supply the registration hooks and pass mouse-down screen
 * positions to OnMouseDown. A press outside the element's screen bounds raises LightDismiss, and
 * the static handler then closes the popup or menu.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PRITENO.UI
{
	public abstract class LightDismissManager : ILightDismissManager
	{
		public static readonly DependencyProperty IsLightDismissEnabledProperty =
			DependencyProperty.RegisterAttached(
				"IsLightDismissEnabled",
				typeof(bool),
				typeof(LightDismissManager),
				new PropertyMetadata(false, OnIsLightDismissEnabledChanged));

		private static readonly DependencyProperty LightDismissManagerProperty =
			DependencyProperty.RegisterAttached(
				"LightDismissManager",
				typeof(ILightDismissManager),
				typeof(LightDismissManager),
				new PropertyMetadata(null));

		private UIElement _element;

		protected LightDismissManager()
		{
		}

		protected UIElement Element
		{
			get { return _element; }
		}

		public static bool GetIsLightDismissEnabled(UIElement element)
		{
			return (bool)element.GetValue(IsLightDismissEnabledProperty);
		}

		public static void SetIsLightDismissEnabled(UIElement element, bool value)
		{
			element.SetValue(IsLightDismissEnabledProperty, value);
		}

		private static void OnIsLightDismissEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var element = (UIElement)d;

			// Any other element type throws, whether the value is being set to true or to false.
			if(!IsSupportedElement(element))
			{
				throw new InvalidOperationException("Unsupported element type.");
			}

			// The change callback fires only when the value actually changes, so the handler is
			// not subscribed twice.
			if((bool)e.NewValue)
			{
				element.IsVisibleChanged += OnElementIsVisibleChanged;
			}
			else
			{
				element.IsVisibleChanged -= OnElementIsVisibleChanged;
			}
		}

		private static ILightDismissManager GetLightDismissManager(UIElement element)
		{
			return (ILightDismissManager)element.GetValue(LightDismissManagerProperty);
		}

		private static void SetLightDismissManager(UIElement element, ILightDismissManager value)
		{
			element.SetValue(LightDismissManagerProperty, value);
		}

		public event EventHandler<LightDismissEventArgs> LightDismiss;

		public void RegisterElement(UIElement element)
		{
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Registering the same element again does nothing, so repeated shows do not rerun
			// OnElementRegistered.
			if(_element != null && _element != element)
			{
				throw new InvalidOperationException("Only one element can be registered at a time.");
			}

			if(_element == null)
			{
				_element = element;
				OnElementRegistered();
			}
		}

		public void UnregisterElement()
		{
			if(_element != null)
			{
				// The hook runs while Element still returns the element, so a derived class can
				// still reach it there.
				OnElementUnregistering();
				_element = null;
			}
		}

		protected abstract void OnElementRegistered();
		protected abstract void OnElementUnregistering();

		protected void OnMouseDown(System.Drawing.Point cursorPos)
		{
			var element = _element;
			if(element == null)
			{
				return;
			}

			// PointToScreen throws when the element has no presentation source; such failures are
			// swallowed and no dismiss is raised.
			try
			{
				var mousePos = new Point(cursorPos.X, cursorPos.Y);

				// A Popup is measured by its Child; a ContextMenu, or a Popup without a child, is
				// measured by itself.
				var boundsElement = (element as Popup)?.Child ?? element;
				var topLeft = boundsElement.PointToScreen(new Point(0, 0));
				// RenderSize taken as a point is the local bottom-right corner; for example, a
				// 200x100 child at screen (50,60) gives the bounds (50,60)-(250,160) at 1:1
				// scaling.
				var bottomRight = boundsElement.PointToScreen((Point)boundsElement.RenderSize);

				var elementBounds = new Rect(topLeft, bottomRight);

				if(!elementBounds.Contains(mousePos))
				{
					LightDismiss?.Invoke(this, new LightDismissEventArgs(element));
				}
			}
			catch
			{
			}
		}

		private static void OnElementIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var element = (UIElement)sender;
			if((bool)e.NewValue)
			{
				var manager = GetLightDismissManager(element);
				if(manager == null)
				{
					// OnLightDismiss is subscribed only when the manager is created, so it is
					// never attached twice to a cached manager.
					manager = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstanceWithoutCaching<ILightDismissManager>();
					manager.LightDismiss += OnLightDismiss;
					SetLightDismissManager(element, manager); // store
				}
				manager.RegisterElement(element);
			}
			else
			{
				// The manager stays stored on the element and is reused the next time it is shown.
				GetLightDismissManager(element)?.UnregisterElement();
			}
		}

		private static void OnLightDismiss(object sender, LightDismissEventArgs e)
		{
			var element = e.Element;

			// Only an open Popup or ContextMenu is closed; other elements are ignored.
			var popup = element as Popup;
			if(popup != null)
			{
				if(popup.IsOpen)
				{
					popup.IsOpen = false;
				}
				return;
			}

			var contextMenu = element as ContextMenu;
			if(contextMenu != null)
			{
				if(contextMenu.IsOpen)
				{
					contextMenu.IsOpen = false;
				}
			}
		}

		private static bool IsSupportedElement(UIElement element)
		{
			return element is Popup || element is ContextMenu;
		}
	}
}
