/*
 * Defines an exception with only a parameterless constructor, carrying no message or data.
 */
using System;

namespace Renvozo.Turin.BLL
{
    public class DuplicateUserEmailException : Exception
    {
        public DuplicateUserEmailException() { }
    }
}
