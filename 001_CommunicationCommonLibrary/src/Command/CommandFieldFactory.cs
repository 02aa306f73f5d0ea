/*
 * Maps a CommandFieldType to the field class that will serialize a value, creating it by
 * reflection. DateField, TimeField and AsciiField have their own entries, and every other type
 * gets CommandFieldBase. The static constructor fills the table before the first lookup.
 */
using System;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Connection;
using System.Collections;
using System.Reflection;

namespace CommunicationCommonLibrary.Command
{
    public class CommandFieldFactory
    {
        private static Hashtable hashtable = new Hashtable();
        private static Assembly assembly = typeof(ICommand).Assembly;

        #region constructors
        static CommandFieldFactory()
        {
            InitializeHashtable();
        }
        #endregion

        #region methods
        public static ICommandField GetCommandField(string value, CommandFieldType cmdFieldType)
        {
            // A type with no entry yields null here, which sends it to the CommandFieldBase
            // fallback.
            string cmdFieldClass = (string)hashtable[cmdFieldType];

            if (cmdFieldClass == null || cmdFieldClass == "")
            {
                cmdFieldClass = typeof(CommandFieldBase).FullName;
            }

            Type type = assembly.GetType(cmdFieldClass);
            // The string value is passed as the object parameter, so each mapped class needs a
            // public (object, CommandFieldType) constructor.
            ICommandField field = Activator.CreateInstance(type, new object[] { value, cmdFieldType }) as ICommandField;

            return field;
        }

        //Initializing hashtable with CommandfieldType and Class

        public static void InitializeHashtable()
        {
            // Calling this public method again throws ArgumentException on this first duplicate
            // key.
            hashtable.Add(CommandFieldType.DateField, typeof(DateField).FullName);
            hashtable.Add(CommandFieldType.TimeField, typeof(TimeField).FullName);
            hashtable.Add(CommandFieldType.AsciiField, typeof(AsciiField).FullName);
        }
        #endregion
    }
}
