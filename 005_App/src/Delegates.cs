/// <summary>
/// Declares two generic delegates whose last parameter is passed by ref, so the callee can update
/// the caller's variable.
/// </summary>
internal delegate TResult TransformWithRef<T1, T2, T3, T4, T5, T6, T7, TRef, TResult>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, ref TRef arg8);

internal delegate TResult ConvertWithRef<T1, T2, T3, T4, TRef, TResult>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, ref TRef arg5);
