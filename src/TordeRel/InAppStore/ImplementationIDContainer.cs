/*
 * Gives the string-keyed serializable dictionary its own type in this namespace and adds no
 * members.
 */
using System;

namespace TordeRel.InAppStore
{
    [Serializable]
    public class ImplementationIDContainer : SerializableStringDictionary
    {
    }
}
