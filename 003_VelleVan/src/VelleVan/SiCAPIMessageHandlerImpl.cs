using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace VelleVan
{
    /**
     * <summary>
     * Basisimplementierung zur Behandlung von einem Nachrichtentyp aus
     * der Klasse SiCAPIConsts.MESSAGE_TYP_xxx am Client implementieren.
     * </summary>
     */
    public abstract class SiCAPIMessageHandlerImpl : SiCAPIMessageHandlerBase
    {
        /**
         * <summary>
         * Delegate zur Entgegennahme der Nachricht
         * </summary>
         */
        private Delegate _delegate = null;


        /**
         * <summary>
         * <para>Methode zum Regestrieren des Message Handlers beim SI Message Server. Die Methode wird nur beim ersten
         * Aufruf registriert auch wenn versch. Delegates uebergeben werden</para>
         * <para>Parameter: theDelegate: Delegate zur Entgegennahme der Nachrichten</para>
         * <para>Return: Ergebnis des Prozesses</para>
         * </summary>
         */
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public override bool Register(Delegate theDelegate)
        {
            // A null delegate returns false without throwing and leaves any current registration
            // untouched.
            if (theDelegate == null)
            {
                return false;
            }

            // Only one delegate per handler: a second Register throws, even with the same
            // delegate, until Unregister or UnregisterAll clears it.
            if (_delegate != null)
            {
                throw new ArgumentException(string.Format("{0} has allready a handler", GetType()));
            }

            // Stored before RegisterImpl runs, so it stays set even when RegisterImpl returns
            // false, and later Register calls then throw.
            _delegate = theDelegate;
            return (RegisterImpl());
        }


        /**
         * <summary>
         * <para>Methode zum De-Regestrieren des Message Handlers beim SI Message Server</para>
         * <para>Parameter: theDelegate: Delegate welcher an register uebergeben wurde</para>
         * </summary>
         */
        public override void Unregister(Delegate theDelegate)
        {
            // The argument is ignored; whichever delegate is held gets cleared.
            _delegate = null;
            UnregisterImpl();
        }


        /**
         * <summary>
         * <para>Methode zum De-Regestrieren aller Message Handler beim SI Message Server</para>
         * </summary>
         */
        public override void UnregisterAll()
        {
            // With one delegate per handler this does the same as Unregister.
            _delegate = null;
            UnregisterImpl();
        }


        /**
         * <summary>
         * <para>Liefert das uebergebe Delegate</para>
         * <para>Return: Uebergebenes Delegate</para>
         * </summary>
         */
        public override Delegate GetDelegate()
        {
            // Null before Register and after either unregister call.
            return _delegate;
        }
    }
}
