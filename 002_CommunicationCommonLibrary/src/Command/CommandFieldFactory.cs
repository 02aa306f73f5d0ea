/*
 * Creates the field object for a CommandFieldType, using DateField, TimeField or AsciiField for
 * those three types and CommandFieldBase for every other type.
 */
using System.Collections;
using CommunicationCommonLibrary.Util;
using System.Reflection;

namespace CommunicationCommonLibrary.Command
{
    public class CommandFieldFactory
    {
        static Hashtable hashtable;
        static Assembly assembly;

        static CommandFieldFactory()
        {
            hashtable = new Hashtable();
            assembly = (typeof(ICommand)).Assembly;
            InitializeHashtable();
        }

        public static ICommandField GetCommandField(string value, CommandFieldType cmdFieldType)
        {
            // Unlisted types give null here and fall back to CommandFieldBase, which then converts
            // the string value numerically.
            string className = (string)hashtable[cmdFieldType];
            if (className == null || className == "")
                className = typeof(CommandFieldBase).FullName;
            System.Type t = assembly.GetType(className);
            // Each class is constructed with the raw string and the type, so a mapped field class
            // needs a public constructor accepting both arguments.
            ICommandField cmdField = System.Activator.CreateInstance(t, new object[] { value, cmdFieldType }) as ICommandField;
            return cmdField;
        }

        public static void InitializeHashtable()
        {
            hashtable.Add(CommandFieldType.DateField, typeof(DateField).FullName);
            hashtable.Add(CommandFieldType.TimeField, typeof(TimeField).FullName);
            hashtable.Add(CommandFieldType.AsciiField, typeof(AsciiField).FullName);
        }
    }

}
