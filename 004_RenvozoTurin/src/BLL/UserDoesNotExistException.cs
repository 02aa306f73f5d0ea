/*
 * Declares an exception type with only a parameterless constructor and no extra data.
 */
using System;

namespace Renvozo.Turin.BLL
{
    public class UserDoesNotExistException : Exception
    {
        public UserDoesNotExistException() { }
    }
}
