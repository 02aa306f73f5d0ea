/*
 * Contracts for commands that collect fields and turn them into bytes, and for fields that turn
 * themselves into bytes.
 */
using System;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Command
{
    public interface ICommand
    {
        byte[] GetCommandBytes();
        void AddField(Object value, CommandFieldType fieldType);
        void AddField(byte[] byteArray);
    }

    public interface ICommandField
    {
        byte[] GetBytes();
    }
}
