/*
 * A design-time editor that opens modally. J shows an About box naming the edited component's
 * type, the assembly version and the product number, then returns the value unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace nsoftware.IPWorksBLE.Cryptography
{
	public class TypeEditorBase : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		protected object J(int product, ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without a provider offering IWindowsFormsEditorService, nothing is shown, but the
			// value is still returned.
			if (provider != null && provider.GetService(typeof(IWindowsFormsEditorService)) != null)
			{
				// Falls back to the library name when the context or its instance is null.
				string component = context != null && context.Instance != null ? context.Instance.GetType().Name : "IPWorks BLE";
				MessageBox.Show("IPWorks BLE " + component + "\r\nVersion " + typeof(TypeEditorBase).Assembly.GetName().Version + "\r\nProduct " + product,
					"About " + component, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			return value;
		}
	}
}
