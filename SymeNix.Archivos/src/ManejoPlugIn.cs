/*
 * Loads plug-in assemblies from disk and creates instances of the types in them that can be
 * assigned to T. getPlugin looks at one file and returns the first such instance. getPlugins
 * creates one instance per matching concrete type across every .dll in a folder. Both clear and
 * then fill the Errores text, so HuboErrores reports only the latest call. Because the field is
 * static in a generic class, this text is kept separately for each T.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Reflection;


namespace SymeNix.Archivos
{
    public static class ManejoPlugIn <T>
    {
        private static string _Errores = "";

        public static T getPlugin(string RutaArchivo)
        {
            _Errores = "";
            
            // Stays default(T), which is null for reference types, when no type matches or every
            // creation fails.
            T Retorno = default(T);

            string ident = Path.GetFileNameWithoutExtension(RutaArchivo);
            Assembly DllCargada;
            try
            {
                DllCargada = Assembly.LoadFrom(RutaArchivo);

                if (DllCargada != null)
                {
                    Type[] cs = DllCargada.GetTypes();
                    foreach (Type t in cs)
                    {
                        if (t.IsInterface) continue;
                        // Abstract types are not skipped here. Creating one throws, its message is
                        // recorded, and the search moves to the next type.
                        if (typeof(T).IsAssignableFrom(t))
                        {
                            try
                            {
                                Retorno = (T)(Activator.CreateInstance(t));
                                break;
                            }
                            catch (Exception e)
                            {
                                if (_Errores.Length > 0) _Errores += "\n";
                                _Errores += "Error al Cargar el PlugIn: " + ident + ".\t\n" + e.Message;
                            }
                        }
                    }
                }
            }
            catch (ReflectionTypeLoadException e)
            {
                // Only a type-loading failure from GetTypes is recorded here. Other exceptions,
                // such as those from LoadFrom, reach the caller.
                if (_Errores.Length > 0) _Errores += "\n";
                _Errores += "Error al Cargar el PlugIn: " + ident + ".\t\n" + e.Message;
            }
            return Retorno;
        }

        public static T[] getPlugins(params object[] Argumentos)
        {
            // Searches the folder holding the running process's main executable.
            return getPlugins(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), Argumentos);
        }

        public static T[] getPlugins(string RutaPlugIns, params object[] Argumentos)
        {
            _Errores = "";

            string[] Lista = Directory.GetFiles(RutaPlugIns, "*.dll");
            List<T> Retorno = new List<T>();
            for (int i = 0; i < Lista.Length; i++)
            {
                Assembly DllCargada;
                try
                {
                    // Assemblies that fail to load are skipped without an entry in Errores.
                    DllCargada = Assembly.LoadFrom(Lista[i]);

                    if (DllCargada != null)
                    {
                        // A GetTypes failure also lands in the outer catch, which skips the whole
                        // assembly.
                        Type[] cs = DllCargada.GetTypes();
                        foreach (Type t in cs)
                        {
                            if (t.IsInterface || t.IsAbstract) continue;
                            if (typeof(T).IsAssignableFrom(t))
                                try {
                                // Argumentos choose the constructor that is called. A type without
                                // a matching constructor fails, and its messages are recorded.
                                Retorno.Add((T)(Activator.CreateInstance(t, Argumentos))); }
                            catch (Exception e)
                            {
                                if (_Errores.Length > 0) _Errores += "\n";
                                // The message and those of every inner exception are joined by
                                // line breaks. The plug-in file name is not included.
                                string Error = e.Message;
                                Exception Interno = e.InnerException;
                                while (Interno != null)
                                {
                                    Error += "\n" + Interno.Message;
                                    Interno = Interno.InnerException;
                                }
                                _Errores += Error;
                                 }
                        }
                    }
                }
                catch (Exception) {}
            }
            return Retorno.ToArray();
        }


        public static bool HuboErrores
        {
            get
            {
                return _Errores.Length>0;
            }
        }

        public static string Errores
        {
            get
            {
                return _Errores;
            }
        
        }
    }
}
