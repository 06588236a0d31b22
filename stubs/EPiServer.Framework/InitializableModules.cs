/*
 * Stand-in for the CMS framework's module attributes and interface: the CMS itself is not rebuilt.
 */
using System;
using EPiServer.Framework.Initialization;

namespace EPiServer.Framework
{
    [AttributeUsage(AttributeTargets.Class)]
    public class InitializableModuleAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ModuleDependencyAttribute : Attribute
    {
        public ModuleDependencyAttribute(Type dependency)
        {
        }
    }

    public interface IInitializableModule
    {
        void Initialize(InitializationEngine context);

        void Uninitialize(InitializationEngine context);
    }
}
