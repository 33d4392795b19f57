/*
 * Stand-in for the device's soft keyboard (Microsoft.WindowsCE.Forms.InputPanel). There is no soft
 * keyboard here: Enabled only keeps the state the forms set.
 */
namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : System.ComponentModel.Component
    {
        public bool Enabled { get; set; }
    }
}
