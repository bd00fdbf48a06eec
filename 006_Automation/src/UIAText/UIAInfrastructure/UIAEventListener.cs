/*
 * Turns UI Automation COM callbacks into .NET events. Each of the three handler interfaces is
 * implemented explicitly and passes its arguments on unchanged to the matching event. A callback
 * that arrives while no one has subscribed to its event is dropped by the null-conditional invoke.
 */
using UIAutomationClient;

namespace UIAText
{
	/// <summary>
	/// A single instance implements all three handler interfaces, so the same object can be passed
	/// when adding automation, property-changed and structure-changed handlers.
	/// </summary>
	public class UIAEventListener : IUIAutomationEventHandler, IUIAutomationPropertyChangedEventHandler, IUIAutomationStructureChangedEventHandler
	{
		public event UIAAutomationEventHandler AutomationEvent;
		public event UIAPropertyChangedEventHandler PropertyChanged;
		public event UIAStructureChangedEventHandler StructureChanged;

		#region IUIAutomationEventHandler Members

		/// <summary>
		/// The explicit interface implementation hides this method from normal callers, so
		/// consumers subscribe to AutomationEvent instead of calling it.
		/// </summary>
		void IUIAutomationEventHandler.HandleAutomationEvent(IUIAutomationElement sender, int eventId)
		{
			AutomationEvent?.Invoke(sender, eventId);
		}

		#endregion

		#region IUIAutomationPropertyChangedEventHandler Members

		void IUIAutomationPropertyChangedEventHandler.HandlePropertyChangedEvent(IUIAutomationElement sender, int propertyId, object newValue)
		{
			PropertyChanged?.Invoke(sender, propertyId, newValue);
		}

		#endregion

		#region IUIAutomationStructureChangeHandler Members

		void IUIAutomationStructureChangedEventHandler.HandleStructureChangedEvent(IUIAutomationElement sender, StructureChangeType changeType, int[] runtimeId)
		{
			StructureChanged?.Invoke(sender, changeType, runtimeId);
		}

		#endregion
	}
}
