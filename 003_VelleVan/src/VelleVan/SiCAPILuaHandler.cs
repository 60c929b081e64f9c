using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using VelleVan.Consts;

namespace VelleVan
{
    /**
     * <summary>
     * A Lua function of the GUI, registered with the core under its full Lua name: a call from a
     * Lua script arrives as a message that carries the arguments; the function runs on the thread
     * of its ISynchronizeInvoke, and its results (or its error) go back in the same message.
     * </summary>
     */
    public class SiCAPILuaHandler : SiCAPIMessageHandlerRT<SiSLuaEventData>
    {
        /// <summary>
        /// Thread on which the functions run when their collection gives none.
        /// </summary>
        public static ISynchronizeInvoke DefaultSynchronizeInvoke;

        private readonly string m_sName;
        private readonly EventHandler<SiCAPILuaEventArgs> m_Function;
        private readonly ISynchronizeInvoke m_SynchronizeInvoke;

        public SiCAPILuaHandler(string name, EventHandler<SiCAPILuaEventArgs> function, ISynchronizeInvoke synchronizeInvoke)
        {
            m_sName = name;
            m_Function = function;
            m_SynchronizeInvoke = synchronizeInvoke;
        }

        public string Name
        {
            get { return m_sName; }
        }

        protected override string MessageType
        {
            get { return m_sName; }
        }

        /**
         * <summary>
         * Calls the function with the arguments of the message and writes its results, or its
         * error, back into the message.
         * </summary>
         */
        protected override unsafe void proxy(SiCRTMessage* rMessage)
        {
            m_Data = null;
            base.proxy(rMessage);
            if (m_Data != null)
            {
                SiCRTConverter.Write(m_Data, rMessage->Data());
            }
        }

        internal void Call(SiSLuaEventData data)
        {
            m_Data = data;
            List<object> parameters = new List<object>();
            foreach (SiSLuaValue value in data.m_Parameters)
            {
                parameters.Add(ToObject(value));
            }
            SiCAPILuaEventArgs args = new SiCAPILuaEventArgs(parameters);
            ISynchronizeInvoke synchronizeInvoke = m_SynchronizeInvoke ?? DefaultSynchronizeInvoke;
            try
            {
                if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                {
                    synchronizeInvoke.Invoke(m_Function, new object[] { this, args });
                }
                else
                {
                    m_Function(this, args);
                }
            }
            catch (Exception ex)
            {
                data.m_sError = (ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex).Message;
                return;
            }
            data.m_Results = new List<SiSLuaValue>();
            foreach (object result in args.Results)
            {
                data.m_Results.Add(ToValue(result));
            }
        }

        private static object ToObject(SiSLuaValue value)
        {
            switch (value.m_eType)
            {
                case SiELuaValueType.Boolean:
                    return value.m_bValue;
                case SiELuaValueType.Integer:
                    return value.m_iValue;
                case SiELuaValueType.Number:
                    return value.m_dValue;
                case SiELuaValueType.String:
                    return value.m_sValue;
                default:
                    return null;
            }
        }

        private static SiSLuaValue ToValue(object result)
        {
            if (result == null)
            {
                return new SiSLuaValue { m_eType = SiELuaValueType.Nil };
            }
            if (result is bool)
            {
                return new SiSLuaValue { m_eType = SiELuaValueType.Boolean, m_bValue = (bool)result };
            }
            if (result is int)
            {
                return new SiSLuaValue { m_eType = SiELuaValueType.Integer, m_iValue = (int)result };
            }
            if (result is double || result is float)
            {
                return new SiSLuaValue { m_eType = SiELuaValueType.Number, m_dValue = Convert.ToDouble(result) };
            }
            return new SiSLuaValue { m_eType = SiELuaValueType.String, m_sValue = result.ToString() };
        }
    }
}
