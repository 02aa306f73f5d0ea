/*
 * Defines a command whose overrides only call CommandBase, so field storage and serialization
 * follow the base behavior for the given command ID.
 */
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public class WriteFileToReaderCommand : CommandBase, ICommand
    {
        #region constructor

        //
        //constructor
        //
        public WriteFileToReaderCommand(CommandID paramCommandId)
            : base(paramCommandId)
        {

        }
        #endregion

        #region overriden public method

        //
        //AddField
        //
        public override void AddField(object value, CommandFieldType fieldType)
        {
            // Value and type are passed on unchanged.
            base.AddField(value, fieldType);
        }

        //
        //GetCommandBytes
        //
        public override byte[] GetCommandBytes()
        {
            // Returns the base serialization; nothing here changes it.
            return base.GetCommandBytes();
        }

        #endregion
    }
}
