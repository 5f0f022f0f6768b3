using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Navigation;
using AlneNex.Licensing.UI.ViewModels;

namespace AlneNex.Licensing.UI.Views.UserControls
{
	public class SignInUserControl : BaseUserControl, IComponentConnector
	{
		internal Grid contentGrid;
		private bool _contentLoaded;

		public SignInUserControl()
		{
			InitializeComponent();
		}

		private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			ProcessStartInfo sInfo = new ProcessStartInfo(e.Uri.AbsoluteUri);
			sInfo.UseShellExecute = true;

			Process hlink = Process.Start(sInfo);
			e.Handled = true;
		}

		private void BaseUserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (DataContext is LoginViewModel login)
			  login.Model.ErrorMessage = string.Empty;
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
			Uri resourceLocater = new Uri("/AlneNex.Licensing.0.0.11.0;V0.0.11.0;component/ui/views/usercontrols/signinusercontrol.xaml", UriKind.Relative);

			Application.LoadComponent(this, resourceLocater);
		}

		[GeneratedCode("PresentationBuildTasks", "10.0.7.0")]
		[DebuggerNonUserCode]
		internal Delegate ResolveDelegate(global::System.Type delegateType, string handler)
		{
			return global::System.Delegate.CreateDelegate(delegateType, this, handler);
		}

		[GeneratedCode("PresentationBuildTasks", "10.0.7.0")]
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
				case 1:
					((Hyperlink)target).RequestNavigate += this.Hyperlink_RequestNavigate;
					break;
				case 2:
					contentGrid = (Grid)target;
					break;
				case 3:
					((Hyperlink)target).RequestNavigate += this.Hyperlink_RequestNavigate;
					break;
				default:
					this._contentLoaded = true;
					break;
			}
		}
	}
}
