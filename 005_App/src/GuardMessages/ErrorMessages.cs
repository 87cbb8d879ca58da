// The message table of the argument guards (Guards, Nodes). Its data is not in the source: each
// message returns its own name as a placeholder.
namespace GuardMessages
{
    internal static class ErrorMessages
    {
        internal static string cVJ => nameof(cVJ);
        internal static string cVL => nameof(cVL);
        internal static string cVM => nameof(cVM);
        internal static string cVN => nameof(cVN);
        internal static string cVO => nameof(cVO);
        internal static string cVP => nameof(cVP);
        internal static string cVQ => nameof(cVQ);
        internal static string cVR => nameof(cVR);
        internal static string cVS => nameof(cVS);
        internal static string cVT => nameof(cVT);
        internal static string cVU => nameof(cVU);
        internal static string cVk => nameof(cVk);
        internal static string cVl => nameof(cVl);
        internal static string cVm => nameof(cVm);
        internal static string cVn => nameof(cVn);
        internal static string cVp => nameof(cVp);
        internal static string cVq => nameof(cVq);
        internal static string cVr => nameof(cVr);
        internal static string cVs => nameof(cVs);
        internal static string cVt => nameof(cVt);
        internal static string cVu => nameof(cVu);
    }
}
