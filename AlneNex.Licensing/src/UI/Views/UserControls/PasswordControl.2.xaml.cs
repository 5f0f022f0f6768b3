using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using AlneNex.Licensing.UI.ViewModels;

namespace AlneNex.Licensing.UI.Views.UserControls
{
	public class PasswordControl : BaseUserControl, IComponentConnector
	{
		private bool _isTabbed;

		internal Image logoImage;
		internal PasswordBox passwordBox;
		internal TextBox plainTextBox;
		internal TextBox watermarkTextBox;
		internal Image showPasswordIcon;
		internal Image hidePasswordIcon;
		private bool _contentLoaded;

		public PasswordControl()
		{
			InitializeComponent();
		}

		public static readonly DependencyProperty WatermarkTextProperty = DependencyProperty.Register("WatermarkText", 
			typeof(string), typeof(PasswordControl));

		public static readonly DependencyProperty HideVisibilityIconProperty = DependencyProperty.Register("HideVisibilityIcon",
			typeof(Visibility), typeof(PasswordControl));

		public static readonly DependencyProperty HideKeyIconProperty = DependencyProperty.Register("HideKeyIcon",
			typeof(Visibility), typeof(PasswordControl));

		public bool IsTabbed
		{
			get
			{
				return _isTabbed;
			}
			set
			{
				_isTabbed = value;
			}
		}

		public string Text
		{
			get
			{
				if (passwordBox.Visibility is Visibility.Visible)
					return passwordBox.Password;
				else return plainTextBox.Text;
			}
			set
			{
				passwordBox.Password = value;
				plainTextBox.Text = value;
			}
		}

		public string WatermarkText
		{
			get { return (string)GetValue(WatermarkTextProperty); }
			set { SetValue(WatermarkTextProperty, value); }
		}

		public Visibility HideVisibilityIcon
		{
			get { return (Visibility)GetValue(HideVisibilityIconProperty); }
			set { SetValue(HideVisibilityIconProperty, value); }
		}

		public Visibility HideKeyIcon
		{
			get { return (Visibility)GetValue(HideKeyIconProperty); }
			set { SetValue(HideKeyIconProperty, value); }
		}

		private void txtSearch_LostFocus(object sender, RoutedEventArgs e)
		{
			if (IsKeyboardFocusWithin)
			{
				Keyboard.Focus(this);

				IsTabbed = false;
			}
			else
			{
				if (string.IsNullOrEmpty(passwordBox.Password) && passwordBox.Visibility == Visibility.Visible ||
				    (string.IsNullOrEmpty(plainTextBox.Text) && plainTextBox.Visibility == Visibility.Visible))
				{
					watermarkTextBox.Visibility = Visibility.Visible;
				}
			}
		}

		private void txtSearch_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (sender is TextBox textBox)
			{
				HandleChanged(textBox.Text);
			}
		}

		private void txtSearch_PasswordChanged(object sender, RoutedEventArgs e)
		{
			if (sender is PasswordBox textBox)
			{
				HandleChanged(textBox.Password);
			}
		}

		private void HandleChanged(string text)
		{
			object dataContext = DataContext;
			if (dataContext is IOfflineLicenseViewModel loginOfflineVm)
			{
				loginOfflineVm.Model.LicenseKey = text;
				return;
			}
			if (dataContext is ILoginViewModel loginVm)
			{
				loginVm.Model.LicenseKey = text;
			}
		}

		private void txtWaterMarkSearch_GotFocus(object sender, RoutedEventArgs e)
		{
			watermarkTextBox.Visibility = Visibility.Hidden;
			if (passwordBox.Visibility == Visibility.Visible)
			{
				_ = passwordBox.Focus();
			}
			else
			{
				_ = plainTextBox.Focus();
			}
		}

		private void imgVisibilityOff_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			showPasswordIcon.Visibility = Visibility.Visible;
			hidePasswordIcon.Visibility = Visibility.Collapsed;
			passwordBox.Password = plainTextBox.Text;
			passwordBox.Visibility = Visibility.Visible;
			plainTextBox.Visibility = Visibility.Collapsed;
		}

		private void imgVisibility_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			showPasswordIcon.Visibility = Visibility.Collapsed;
			hidePasswordIcon.Visibility = Visibility.Visible;
			plainTextBox.Text = passwordBox.Password;
			plainTextBox.Visibility = Visibility.Visible;
			passwordBox.Visibility = Visibility.Collapsed;
		}

		public void TextFocus()
		{
			watermarkTextBox.Visibility = Visibility.Hidden;
			if (passwordBox.Visibility == Visibility.Visible)
			{
				_ = passwordBox.Focus();
			}
			else
			{
				_ = plainTextBox.Focus();
			}
		}

		private void txtSearch_GotFocus(object sender, RoutedEventArgs e)
		{
			Keyboard.Focus(this);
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
			Uri resourceLocater = new Uri("/AlneNex.Licensing.0.0.11.0;V0.0.11.0;component/ui/views/usercontrols/passwordcontrol.xaml", UriKind.Relative);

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
			switch (connectionId)
			{
				case 1:
					logoImage = (Image)target;
					break;
				case 2:
					passwordBox = (PasswordBox)target;
					passwordBox.GotFocus += this.txtSearch_GotFocus;
					passwordBox.LostFocus += this.txtSearch_LostFocus;
					passwordBox.PasswordChanged += this.txtSearch_PasswordChanged;
					break;
				case 3:
					plainTextBox = (TextBox)target;
					plainTextBox.GotFocus += this.txtSearch_GotFocus;
					plainTextBox.LostFocus += this.txtSearch_LostFocus;
					plainTextBox.TextChanged += this.txtSearch_TextChanged;
					break;
				case 4:
					watermarkTextBox = (TextBox)target;
					watermarkTextBox.GotFocus += this.txtWaterMarkSearch_GotFocus;
					break;
				case 5:
					showPasswordIcon = (Image)target;
					showPasswordIcon.PreviewMouseDown += this.imgVisibility_PreviewMouseDown;
					break;
				case 6:
					hidePasswordIcon = (Image)target;
					hidePasswordIcon.PreviewMouseDown += this.imgVisibilityOff_PreviewMouseDown;
					break;
				default:
					this._contentLoaded = true;
					break;
			}
		}
	}
}
