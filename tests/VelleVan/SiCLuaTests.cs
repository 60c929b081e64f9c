/*
 * Exercises the Lua glue. A static container, marked for auto-registration under a prefix, exposes
 * attributed functions, and SiCLuaGlueCollection registers those found in the test assembly. The
 * tests then fill a native call record with typed argument values and send it under the function's
 * full name. Results and error text are read back from that same record.
 */
using System;
using System.Runtime.InteropServices;
using SiMessageServer;
using VelleVan;
using Xunit;

namespace Tests.VelleVanParts
{
    /// <summary>
    /// Lua functions found by their attributes, as the GUI's containers declare them.
    /// </summary>
    [SiCLuaAutoRegister("cadcam.test")]
    public static class SiCLuaTestContainer
    {
        [SiCLuaFunction("gui.Add", "Adds two numbers\nUsage: add(a, b)")]
        public static void LuaFunction_Add(object sender, SiCAPILuaEventArgs args)
        {
            // Only an int followed by a double is accepted; anything else throws SiCLuaException,
            // which the second test sees come back as the call's error text.
            if (args.Parameters.Count != 2 || !(args.Parameters[0] is int) || !(args.Parameters[1] is double))
            {
                throw new SiCLuaException("Wrong arguments (integer and number expected).");
            }
            args.Results.Add((int)args.Parameters[0] + (double)args.Parameters[1]);
        }
    }

    /// <summary>
    /// The tests play the core's Lua interpreter: a call is a message with a pointer to its record
    /// (arguments: pointer and count at 0 and 8, results at 16 and 24, error text at 32); a value
    /// is 32 bytes (type at 0, bool at 4, int at 8, double at 16, string at 24).
    /// </summary>
    [Collection("SiMessageServer")]
    public class SiCLuaTests
    {
        private static readonly SiCLuaGlueCollection Glue = Register();

        private static SiCLuaGlueCollection Register()
        {
            SiCLuaGlueCollection glue = new SiCLuaGlueCollection(null);
            // Scans the test assembly; the container's prefix and the function's name join into
            // cadcam.test.gui.Add.
            glue.AddAll(typeof(SiCLuaTestContainer).Assembly);
            return glue;
        }

        private static IntPtr Native(int size)
        {
            IntPtr p = Marshal.AllocHGlobal(size);
            Marshal.Copy(new byte[size], 0, p, size);
            return p;
        }

        private static IntPtr Call(string function, params object[] arguments)
        {
            IntPtr values = Native(32 * arguments.Length);
            for (int i = 0; i < arguments.Length; i++)
            {
                // An int gets type code 2 with its value at 8; a double gets type code 3 with its
                // bits at 16.
                if (arguments[i] is int)
                {
                    Marshal.WriteInt32(values, 32 * i, 2);
                    Marshal.WriteInt32(values, 32 * i + 8, (int)arguments[i]);
                }
                else
                {
                    Marshal.WriteInt32(values, 32 * i, 3);
                    Marshal.WriteInt64(values, 32 * i + 16, BitConverter.DoubleToInt64Bits((double)arguments[i]));
                }
            }
            IntPtr call = Native(40);
            Marshal.WriteIntPtr(call, 0, values);
            Marshal.WriteInt32(call, 8, arguments.Length);
            IntPtr message = Native(64);
            Marshal.WriteIntPtr(message, 48, call);
            Assert.NotNull(Glue);
            // The function's full name serves as the message name; the call record is returned so
            // the test can read results and error.
            Assert.True(SiCMessageServer.Send(function, message));
            return call;
        }

        [Fact]
        public void LuaEventCallsTheRegisteredFunction()
        {
            IntPtr call = Call("cadcam.test.gui.Add", 2, 0.5);

            // One result, of type 3 (a double): 2 + 0.5 = 2.5, stored at 16 of the result value.
            Assert.Equal(1, Marshal.ReadInt32(call, 24));
            IntPtr result = Marshal.ReadIntPtr(call, 16);
            Assert.Equal(3, Marshal.ReadInt32(result, 0));
            Assert.Equal(2.5, BitConverter.Int64BitsToDouble(Marshal.ReadInt64(result, 16)));
            // A successful call leaves the error pointer null.
            Assert.Equal(IntPtr.Zero, Marshal.ReadIntPtr(call, 32));
        }

        [Fact]
        public void LuaExceptionGoesBackAsTheError()
        {
            IntPtr call = Call("cadcam.test.gui.Add", 2);

            Assert.Equal("Wrong arguments (integer and number expected).", Marshal.PtrToStringUni(Marshal.ReadIntPtr(call, 32)));
            // A single int fails the count check, so no result is added.
            Assert.Equal(0, Marshal.ReadInt32(call, 24));
        }
    }
}
