using System;
using ManagedOffice;

namespace SyneDex
{
	internal partial class OutlookInlineNativeWindow : OutlookNativeWindowBase
	{
		public OutlookInlineNativeWindow(ManagedDocument document, ManagedObjects.ManagedExplorer explorer)
			: base(document)
		{
			_explorer = explorer;
			_hwnd = (IntPtr)OutlookUtils.GetHwnd(_explorer.ManagedObject);
		}

		public override IntPtr GetHwnd()
        {
            return _hwnd != IntPtr.Zero ? _hwnd : base.GetHwnd();
        }

		protected override string GetCaption()
		{
			return _explorer.Caption;
		}
	}

	internal partial class OutlookNativeWindow : OutlookNativeWindowBase
	{
		protected override string GetCaption()
		{
			return _inspector.Caption;
		}

		public OutlookNativeWindow(ManagedDocument document, ManagedObjects.ManagedInspector inspector)
			: base(document)
		{
			_inspector = inspector;
			_hwnd = (IntPtr)OutlookUtils.GetHwnd(_inspector.ManagedObject);
		}

		public override IntPtr GetHwnd()
		{
			return _hwnd != IntPtr.Zero ? _hwnd : base.GetHwnd();
		}

	}
}
