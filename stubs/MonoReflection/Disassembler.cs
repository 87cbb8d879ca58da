// Stand-in for Mono.Reflection, which the registry does not serve: reads the IL of a method body
// into instructions (offset, opcode, resolved operand), the members the parts call.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace Mono.Reflection
{
    public sealed class Instruction
    {
        internal Instruction(int offset, OpCode opCode) { Offset = offset; OpCode = opCode; }

        public int Offset { get; }
        public OpCode OpCode { get; }
        /// <summary>Resolved operand: a MemberInfo, string, number, Instruction (branch target),
        /// Instruction[] (switch), LocalVariableInfo, ParameterInfo, byte[] (signature), or null.</summary>
        public object Operand { get; internal set; }
        public Instruction Previous { get; internal set; }
        public Instruction Next { get; internal set; }

        public override string ToString() => "IL_" + Offset.ToString("x4") + ": " + OpCode.Name + (Operand == null ? "" : " " + Operand);
    }

    public static class Disassembler
    {
        static readonly Dictionary<short, OpCode> opCodes = new Dictionary<short, OpCode>();

        static Disassembler()
        {
            foreach (var field in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
                if (field.GetValue(null) is OpCode code) opCodes[code.Value] = code;
        }

        public static IList<Instruction> GetInstructions(this MethodBase method)
        {
            if (method == null) throw new ArgumentNullException(nameof(method));
            var body = method.GetMethodBody();
            if (body == null) throw new ArgumentException("the method has no body", nameof(method));
            var il = body.GetILAsByteArray();
            var module = method.Module;
            var typeArgs = method.DeclaringType != null && method.DeclaringType.IsGenericType ? method.DeclaringType.GetGenericArguments() : null;
            var methodArgs = method.IsGenericMethod ? method.GetGenericArguments() : null;
            var parameters = method.GetParameters();
            var result = new List<Instruction>();
            var branches = new List<KeyValuePair<Instruction, int[]>>();
            int pos = 0;
            while (pos < il.Length)
            {
                int offset = pos;
                short value = il[pos++];
                if (value == 0xFE) value = unchecked((short)(0xFE00 | il[pos++]));
                if (!opCodes.TryGetValue(value, out var code)) throw new BadImageFormatException("unknown opcode " + value.ToString("x") + " at " + offset);
                var ins = new Instruction(offset, code);
                switch (code.OperandType)
                {
                    case OperandType.InlineNone: break;
                    case OperandType.ShortInlineBrTarget: { int d = (sbyte)il[pos++]; branches.Add(new KeyValuePair<Instruction, int[]>(ins, new[] { pos + d })); break; }
                    case OperandType.InlineBrTarget: { int d = BitConverter.ToInt32(il, pos); pos += 4; branches.Add(new KeyValuePair<Instruction, int[]>(ins, new[] { pos + d })); break; }
                    case OperandType.InlineSwitch:
                        {
                            int n = BitConverter.ToInt32(il, pos); pos += 4;
                            int start = pos + 4 * n; var targets = new int[n];
                            for (int i = 0; i < n; i++) { targets[i] = start + BitConverter.ToInt32(il, pos); pos += 4; }
                            branches.Add(new KeyValuePair<Instruction, int[]>(ins, targets));
                            break;
                        }
                    case OperandType.ShortInlineI: ins.Operand = code == OpCodes.Ldc_I4_S ? (object)(sbyte)il[pos] : il[pos]; pos++; break;
                    case OperandType.InlineI: ins.Operand = BitConverter.ToInt32(il, pos); pos += 4; break;
                    case OperandType.InlineI8: ins.Operand = BitConverter.ToInt64(il, pos); pos += 8; break;
                    case OperandType.ShortInlineR: ins.Operand = BitConverter.ToSingle(il, pos); pos += 4; break;
                    case OperandType.InlineR: ins.Operand = BitConverter.ToDouble(il, pos); pos += 8; break;
                    case OperandType.ShortInlineVar: ins.Operand = Variable(code, il[pos++], method, parameters, body); break;
                    case OperandType.InlineVar: ins.Operand = Variable(code, BitConverter.ToUInt16(il, pos), method, parameters, body); pos += 2; break;
                    case OperandType.InlineString: ins.Operand = module.ResolveString(BitConverter.ToInt32(il, pos)); pos += 4; break;
                    case OperandType.InlineSig: ins.Operand = module.ResolveSignature(BitConverter.ToInt32(il, pos)); pos += 4; break;
                    case OperandType.InlineMethod:
                    case OperandType.InlineField:
                    case OperandType.InlineType:
                    case OperandType.InlineTok:
                        ins.Operand = module.ResolveMember(BitConverter.ToInt32(il, pos), typeArgs, methodArgs); pos += 4; break;
                    default: throw new NotSupportedException(code.OperandType.ToString());
                }
                if (result.Count > 0) { ins.Previous = result[result.Count - 1]; ins.Previous.Next = ins; }
                result.Add(ins);
            }
            foreach (var branch in branches)
            {
                var targets = Array.ConvertAll(branch.Value, t => result.Find(i => i.Offset == t));
                branch.Key.Operand = branch.Key.OpCode.OperandType == OperandType.InlineSwitch ? (object)targets : targets[0];
            }
            return result;
        }

        static object Variable(OpCode code, int index, MethodBase method, ParameterInfo[] parameters, MethodBody body)
        {
            if (code.Name.Contains("loc")) return index < body.LocalVariables.Count ? body.LocalVariables[index] : (object)index;
            if (!method.IsStatic) { if (index == 0) return null; index--; }
            return index < parameters.Length ? parameters[index] : (object)index;
        }
    }
}
