/*
 * Base of the TAPI structures that have a fixed part of DWORD fields followed by a variable part.
 * It holds the whole block (the byte size the constructor is given); the subclass's public int
 * fields, in declaration order, are the fixed part. ToNative copies the block to native memory for
 * a line function to fill, FromNative copies it back (and frees the native copy), so the fields and
 * the variable part (GetString) read what the function wrote.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace EvveRix.Win32TapiDevices.TapiLow
{
    public abstract class TapiStruct
    {
        private readonly byte[] m_data;

        protected TapiStruct(int size)
        {
            m_data = new byte[size];
        }

        public IntPtr ToNative()
        {
            FieldInfo[] fields = Fields();
            for (int i = 0; i < fields.Length; i++)
                BitConverter.GetBytes((int)fields[i].GetValue(this)).CopyTo(m_data, i * 4);
            IntPtr native = Marshal.AllocHGlobal(m_data.Length);
            Marshal.Copy(m_data, 0, native, m_data.Length);
            return native;
        }

        public void FromNative(IntPtr native)
        {
            Marshal.Copy(native, m_data, 0, m_data.Length);
            Marshal.FreeHGlobal(native);
            FieldInfo[] fields = Fields();
            for (int i = 0; i < fields.Length; i++)
                fields[i].SetValue(this, BitConverter.ToInt32(m_data, i * 4));
        }

        /// <summary>A Unicode string of the variable part, given its offset and size in bytes.</summary>
        protected string GetString(int offset, int size)
        {
            if (size <= 0 || offset < 0 || offset + size > m_data.Length)
                return "";
            return Encoding.Unicode.GetString(m_data, offset, size).TrimEnd('\0');
        }

        private FieldInfo[] Fields()
        {
            return GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(f => f.MetadataToken).ToArray();
        }
    }
}
