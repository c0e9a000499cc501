/*
 * Produces GUIDs by index and branches into child generators, which nested options use to number
 * their children.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using JetBrains.Annotations;


[assembly: InternalsVisibleTo("SelectionEngine.Core.Tests")]
namespace Cyravex.SelectionEngine.Core
{
    public interface ISeededGuidGenerator
    {
        Guid GenerateGuid(int index);
        ISeededGuidGenerator Branch(int index);
    }
}
