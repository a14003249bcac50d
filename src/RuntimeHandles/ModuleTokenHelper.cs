/*
 * Turns metadata tokens into runtime type and field handles. The tokens are resolved against the
 * first module of this assembly, whose handle the static constructor caches once before either
 * method runs.
 */
using System;
using System.Reflection;

namespace RuntimeHandles
{
    internal class ModuleTokenHelper
    {
        internal static System.RuntimeTypeHandle GetTypeHandle(int token) => CurrentModule.GetRuntimeTypeHandleFromMetadataToken(token);

        internal static System.RuntimeFieldHandle GetFieldHandle(int token) => CurrentModule.GetRuntimeFieldHandleFromMetadataToken(token);

        internal static System.ModuleHandle CurrentModule;

        static ModuleTokenHelper(){
			CurrentModule = typeof(ModuleTokenHelper).Assembly.GetModules()[0].ModuleHandle;
		}
    }
}
