/*
 * Attribute holding one localization key string, which its constructor stores in a public field.
 */
using System;

namespace Renvozo.Turin.Model.Attributes
{
    public class LocalizationKeyAttribute : Attribute
    {
        public string LocalizationKey;

        public LocalizationKeyAttribute(string localizationKey)
        {
            LocalizationKey = localizationKey;
        }
    }
}
