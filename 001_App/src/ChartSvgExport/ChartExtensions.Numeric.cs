using System;

namespace ChartSvgExport
{
    public static partial class ChartExtensions
    {
        /// <summary>
        /// Only the built-in integer and floating-point types count as numeric. Char, Boolean and
        /// null do not.
        /// </summary>
        public static bool IsNumeric(this object value)
        {
            if (value == null) return false;
            var typeCode = Type.GetTypeCode(value.GetType());
            switch (typeCode)
            {
                case TypeCode.Decimal:
                case TypeCode.Double:
                case TypeCode.Single:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                case TypeCode.Byte:
                case TypeCode.SByte:
                    return true;
                default:
                    return false;
            }
        }
    }
}
