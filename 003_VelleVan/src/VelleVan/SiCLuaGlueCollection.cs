using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using VelleVan.Consts;

namespace VelleVan
{
    /**
     * <summary>
     * Registers the Lua functions of the GUI with the core: the static methods marked
     * SiCLuaFunction of the classes marked SiCLuaAutoRegister, each under "prefix.name".
     * </summary>
     */
    public class SiCLuaGlueCollection
    {
        private readonly ISynchronizeInvoke m_SynchronizeInvoke;
        private readonly List<SiCAPILuaHandler> m_Handlers = new List<SiCAPILuaHandler>();

        public SiCLuaGlueCollection(ISynchronizeInvoke synchronizeInvoke)
        {
            m_SynchronizeInvoke = synchronizeInvoke;
        }

        /**
         * <summary>
         * Registers the Lua functions of the assembly.
         * </summary>
         */
        public void AddAll(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                SiCLuaAutoRegisterAttribute autoRegister = type.GetCustomAttribute<SiCLuaAutoRegisterAttribute>();
                if (autoRegister == null)
                {
                    continue;
                }
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                {
                    SiCLuaFunctionAttribute function = method.GetCustomAttribute<SiCLuaFunctionAttribute>();
                    if (function != null)
                    {
                        SiCAPILuaHandler handler = new SiCAPILuaHandler(autoRegister.Prefix + "." + function.Name, (EventHandler<SiCAPILuaEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<SiCAPILuaEventArgs>), method), m_SynchronizeInvoke);
                        handler.Register<SiSLuaEventData>(handler.Call);
                        m_Handlers.Add(handler);
                    }
                }
            }
        }

        /**
         * <summary>
         * Unregisters all the Lua functions registered so far.
         * </summary>
         */
        public void RemoveAll()
        {
            foreach (SiCAPILuaHandler handler in m_Handlers)
            {
                handler.UnregisterAll();
            }
            m_Handlers.Clear();
        }
    }
}
