/*
 * A design-time type editor whose EditValue passes its context, provider and value, with a fixed
 * number, to the base class's J and returns that result.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Runtime.InteropServices;

namespace nsoftware.IPWorksBLE{
	[ComVisible(false)]
	public class AboutBleclientTypeEditor: nsoftware.IPWorksBLE.Cryptography.TypeEditorBase
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			return base.J(40, context, provider, value);
		}
	}

}
