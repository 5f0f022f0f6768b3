using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace AlneNex.Licensing.UI.Views.UserControls
{
	public class SignOutWarningUserControl : BaseUserControl, IComponentConnector
	{
		private bool _contentLoaded;

		public SignOutWarningUserControl()
		{
			InitializeComponent();
		}

		[GeneratedCode("PresentationBuildTasks", "10.0.7.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (_contentLoaded)
			{
				return;
			}
			_contentLoaded = true;
			Uri resourceLocater = new Uri("/AlneNex.Licensing.0.0.11.0;V0.0.11.0;component/ui/views/usercontrols/signoutwarningusercontrol.xaml", UriKind.Relative);

			Application.LoadComponent(this, resourceLocater);
		}

		[GeneratedCode("PresentationBuildTasks", "10.0.7.0")]
		[DebuggerNonUserCode]
		internal Delegate ResolveDelegate(global::System.Type delegateType, string handler)
		{
			return global::System.Delegate.CreateDelegate(delegateType, this, handler);
		}

		[GeneratedCode("PresentationBuildTasks", "10.0.7.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			this._contentLoaded = true;
		}
	}
}
