/*
 * Turns the protected DoubleBuffered property of a DataGridView on or off, reaching it through
 * reflection because it is not public.
 */
using System;
using System.Windows.Forms;

namespace DoubleBufferedDataGridView
{
    public static class ExtensionMethods
    {
        public static void DoubleBuffered(this DataGridView dgv, bool setting)
        {
            Type dgvType = dgv.GetType();
            // Instance and NonPublic are both needed to find the protected property; if the lookup
            // returns null, the SetValue call throws.
            System.Reflection.PropertyInfo pi = dgvType.GetProperty("DoubleBuffered",
                                                                     System.Reflection.BindingFlags.Instance | 
                                                                     System.Reflection.BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }
    }
}
