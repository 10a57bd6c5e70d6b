using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Velberel.Zip
{
	public class ZipCompressionManager
	{
		private static ZipCompressionManager _instance;
		private static readonly object _Padlock = new object();

		private ZipCompressionManager()
		{ }

		public static ZipCompressionManager Instance
		{
			get
			{
				lock (_Padlock)
				{
					if (_instance == null)
					{
						_instance = new ZipCompressionManager();
					}
					return _instance;
				}
			}
		}

		/// <summary>
		/// Create a archive zip file from all file path specified
		/// </summary>
		/// <param name="pDir"></param>
		/// <param name="pZipName"></param>
		public void CreateZipFile(string pDir, string pZipName)
		{
			try
			{
				// Step 1 - Get all file contained in the specified directory
				if (!Directory.Exists(pDir))
				{
					throw new Exception("Cannot find directory " + pDir);
				}
				string[] filenames = Directory.GetFiles(pDir);

				BuildZip(pZipName, filenames);
            }
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Create a archive zip file from an array of file name
		/// </summary>
		/// <param name="pDir"></param>
		/// <param name="filenames"></param>
		/// <param name="pZipName"></param>
		public void CreateZipFile(string pDir, string[] filenames, string pZipName)
		{
			for (int i = 0; i < filenames.Length; i++)
			{
				filenames[i] = Path.Combine(pDir, filenames[i]);
			}

			BuildZip(pZipName, filenames);
		}

		private void BuildZip(string pZipName, string[] filenames)
		{
			// Step 2 - Create a ZipOutputStream and compress the files
			using (ZipOutputStream objZipOutputStream = new ZipOutputStream(File.Create(pZipName)))
			{
				objZipOutputStream.SetLevel(9);

				byte[] buffer = new byte[4096];

				foreach (string file in filenames)
				{
					// Using GetFileName makes the result compatible with XP
					// as the resulting path is not absolute.
					ZipEntry entry = new ZipEntry(Path.GetFileName(file));

					// Setup the entry data as required.

					// Crc and size are handled by the library for seakable streams
					// so no need to do them here.

					// Could also use the last write time or similar for the file.
					entry.DateTime = DateTime.Now;
					objZipOutputStream.PutNextEntry(entry);

					using (FileStream objFileStream = File.OpenRead(file))
					{
						// Using a fixed size buffer here makes no noticeable difference for output
						// but keeps a lid on memory usage.
						int sourceBytes;
						do
						{
							sourceBytes = objFileStream.Read(buffer, 0, buffer.Length);
							objZipOutputStream.Write(buffer, 0, sourceBytes);
						} while (sourceBytes > 0);
					}

				}

				// Finish/Close arent needed strictly as the using statement does this automatically

				// Finish is important to ensure trailing information for a Zip file is appended.  Without this
				// the created file would be invalid.
				objZipOutputStream.Finish();

				// Close is important to wrap things up and unlock the file.
				objZipOutputStream.Close();
			}

		}

		/// <summary>
		/// Check if a file name is containted in th specified zip file
		/// </summary>
		/// <param name="pFileName"></param>
		/// <param name="pZipName"></param>
		/// <returns></returns>
		public bool IsFileContainedInZip(String pFileName, String pZipName)
		{
			bool result = false;
			try
			{
				if (!File.Exists(pZipName))
				{
					throw new System.Exception("Cannot find file " + pZipName);
				}

				using (ZipInputStream s = new ZipInputStream(File.OpenRead(pZipName)))
				{
					ZipEntry theEntry;

					while ((theEntry = s.GetNextEntry()) != null && !result)
					{
						if (theEntry.IsFile)
						{
							if (theEntry.Name.ToUpper() == pFileName.ToUpper())
							{
								result = true;
							}
						}
					}
					s.Close();
				}
			}
			catch (Exception e)
			{
				throw e;
			}

			return result;
		}

		/// <summary>
		/// Extract a file from specified zip and put in a MemoryStream
		/// </summary>
		/// <param name="pFileName"></param>
		/// <param name="pZipName"></param>
		/// <returns>MemoryStream</returns>
		public MemoryStream ExtractFileStreamContainedZip(String pFileName, String pZipName)
		{
			MemoryStream objMemoryStream = new MemoryStream();
			bool found = false;
			try
			{
				if (!File.Exists(pZipName))
				{
					throw new System.Exception("Cannot find file " + pZipName);
				}

				using (ZipInputStream s = new ZipInputStream(File.OpenRead(pZipName)))
				{
					ZipEntry theEntry;

					while ((theEntry = s.GetNextEntry()) != null && !found)
					{
						if (theEntry.IsFile)
						{
							if (theEntry.Name.ToUpper() == pFileName.ToUpper())
							{
								string fileName = Path.GetFileName(theEntry.Name);

								if (fileName != String.Empty)
								{
									try
									{
										// 2K is optimum
										int size = 2048;
										byte[] data = new byte[2048];
										while (true)
										{
											size = s.Read(data, 0, data.Length);
											if (size > 0)
											{
												objMemoryStream.Write(data, 0, size);
											}
											else
											{
												break;
											}
										}
									}
									catch (Exception ex)
									{
										throw ex;
									}
								}

								found = true;
							}
						}
					}
					s.Close();

					if (!found)
					{
						return null;
					}
				}
			}
			catch (Exception e)
			{
				throw e;
			}

			objMemoryStream.Position = 0;
			return objMemoryStream;
		}

		/// <summary>
		/// Extract a file from the specified zip to the specified folder
		/// </summary>
		/// <param name="pFileName"></param>
		/// <param name="pZipName"></param>
		/// <param name="folder"></param>
		/// <returns></returns>
		public bool ExtractFileContainedInZip(String pFileName, String pZipName, String folder)
		{
			try
			{
				if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
				{
					Directory.CreateDirectory(folder);
				}

				string targetPath = Path.Combine(folder, pFileName);
				if (!IsInsideFolder(folder, targetPath))
				{
					throw new System.Exception("Invalid file name " + pFileName);
				}

				MemoryStream objMemoryStream = ExtractFileStreamContainedZip(pFileName, pZipName);

				if (objMemoryStream != null)
				{
					string targetDir = Path.GetDirectoryName(targetPath);
					if (!string.IsNullOrEmpty(targetDir)) Directory.CreateDirectory(targetDir);
					File.WriteAllBytes(targetPath, objMemoryStream.ToArray());
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		private static bool IsInsideFolder(string folder, string targetPath)
		{
			string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				root += Path.DirectorySeparatorChar;
			}
			string fullPath = Path.GetFullPath(targetPath);
			return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}
	}
}
