// Stand-in for regasm (the .NET assembly registration tool) as the SDK host's setup uses it: writes the
// COM class keys of an assembly's creatable classes into the registry (Mono's registry here) and calls
// their [ComRegisterFunction] / [ComUnregisterFunction] methods, then prints the keys.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace SDKHost
{
	public static class Registrar
	{
		public static int Run(string assemblyPath, bool register, TextWriter output)
		{
			Assembly assembly = Assembly.LoadFrom(Path.GetFullPath(assemblyPath));
			int count = 0, result = 0;
			foreach (Type type in assembly.GetExportedTypes())
			{
				if (!IsComClass(type))
					continue;
				count++;
				string classId = ClassId(type);
				string clsid = @"CLSID\" + classId;
				string progId = Marshal.GenerateProgIdForType(type);
				if (register)
				{
					WriteClassKeys(type, clsid, classId, progId);
					if (!CallUserFunction(type, typeof(ComRegisterFunctionAttribute), output))
						result = 1;
					Print(Registry.ClassesRoot, clsid, output);
					Print(Registry.ClassesRoot, progId, output);
				}
				else
				{
					if (!CallUserFunction(type, typeof(ComUnregisterFunctionAttribute), output))
						result = 1;
					Registry.ClassesRoot.DeleteSubKeyTree(clsid, false);
					Registry.ClassesRoot.DeleteSubKeyTree(progId, false);
					output.WriteLine("removed HKEY_CLASSES_ROOT\\" + clsid);
					output.WriteLine("removed HKEY_CLASSES_ROOT\\" + progId);
				}
			}
			output.WriteLine("{0} {1} class(es) of {2}", register ? "registered" : "unregistered", count, assembly.GetName().Name);
			return result;
		}

		/// <summary>
		/// The class id: [Guid] of the class, else, as regasm does, one derived from its full name (a
		/// name-based id; Mono leaves Type.GUID empty for such a class).
		/// </summary>
		private static string ClassId(Type type)
		{
			Guid id = type.GUID;
			if (id == Guid.Empty)
			{
				byte[] hash;
				using (MD5 md5 = MD5.Create())
					hash = md5.ComputeHash(Encoding.UTF8.GetBytes(type.FullName));
				// version 3 (name-based) and variant bits, as in RFC 4122
				hash[7] = (byte)((hash[7] & 0x0F) | 0x30);
				hash[8] = (byte)((hash[8] & 0x3F) | 0x80);
				id = new Guid(hash);
			}
			return id.ToString("B").ToUpperInvariant();
		}

		/// <summary>The classes regasm registers: public, COM-visible, creatable by a public default constructor.</summary>
		private static bool IsComClass(Type type)
		{
			return type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition && !type.IsImport
				&& IsComVisible(type) && type.GetConstructor(Type.EmptyTypes) != null;
		}

		/// <summary>[ComVisible] of the type, else of its assembly (true when neither says).</summary>
		private static bool IsComVisible(Type type)
		{
			ComVisibleAttribute visible = (ComVisibleAttribute)Attribute.GetCustomAttribute(type, typeof(ComVisibleAttribute), false)
				?? (ComVisibleAttribute)Attribute.GetCustomAttribute(type.Assembly, typeof(ComVisibleAttribute));
			return visible == null || visible.Value;
		}

		private static void WriteClassKeys(Type type, string clsid, string clsidValue, string progId)
		{
			using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(clsid))
			{
				key.SetValue("", type.FullName);
				using (RegistryKey server = key.CreateSubKey("InprocServer32"))
				{
					server.SetValue("", "mscoree.dll");
					server.SetValue("ThreadingModel", "Both");
					server.SetValue("Class", type.FullName);
					server.SetValue("Assembly", type.Assembly.FullName);
					server.SetValue("RuntimeVersion", type.Assembly.ImageRuntimeVersion);
					server.SetValue("CodeBase", type.Assembly.CodeBase);
				}
				using (RegistryKey prog = key.CreateSubKey("ProgId"))
					prog.SetValue("", progId);
				key.CreateSubKey(@"Implemented Categories\{62C8FE65-4EBB-45E7-B440-6E39B2CDBF29}").Close();
			}
			using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(progId))
			{
				key.SetValue("", type.FullName);
				using (RegistryKey id = key.CreateSubKey("CLSID"))
					id.SetValue("", clsidValue);
			}
		}

		/// <summary>
		/// As regasm: the first such method up the class hierarchy is called with the registered type.
		/// Returns false, after saying why, when it throws (what it wrote before stays).
		/// </summary>
		private static bool CallUserFunction(Type type, Type attribute, TextWriter output)
		{
			for (Type current = type; current != null; current = current.BaseType)
			{
				foreach (MethodInfo method in current.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
				{
					if (method.IsDefined(attribute, false))
					{
						try
						{
							method.Invoke(null, new object[] { type });
						}
						catch (TargetInvocationException exc)
						{
							output.WriteLine("{0}.{1} failed: {2}", current.FullName, method.Name, exc.InnerException.Message);
							return false;
						}
						return true;
					}
				}
			}
			return true;
		}

		private static void Print(RegistryKey root, string path, TextWriter output)
		{
			using (RegistryKey key = root.OpenSubKey(path))
			{
				if (key == null)
					return;
				output.WriteLine("HKEY_CLASSES_ROOT\\" + path);
				foreach (string name in key.GetValueNames())
					output.WriteLine("    {0} = {1}", name.Length == 0 ? "(Default)" : name, key.GetValue(name));
				foreach (string sub in key.GetSubKeyNames())
					Print(root, path + "\\" + sub, output);
			}
		}
	}
}
