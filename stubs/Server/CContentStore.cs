// Stands in for the app's own server: the course content it serves, read from <data>/content (any
// subfolders). The files are the ones the app ships, named as 047 CFileNameLogic names them:
// CLsid_<sid>_Main_V_<n>.pbf2 / CDsid_<sid>_Main_V_<n>.pbf2 (a course's main file, SFilesGroupData,
// listing its other files by name), the files it lists, and ApplicationVersion_V_<n>.pbf2
// (SClientApplicationVersionData). .pbf2 is ProtoBufBinary2, .pbf ProtoBufBinary, .xml DataContract XML.
// The folder is read anew on every request, so content can be put in while the server runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AIPortableService2;
using PGContentDataDecl1;

namespace Server
{
	public sealed class SContentMainFile
	{
		public string ContentShortID;
		public long Version;
		public string Name;
		public string Path;
	}

	public sealed class CContentStore
	{
		private static readonly Regex mrgxMainFile = new Regex(@"^C[LD]sid_([^_]+)_Main_V_(\d+)\.(pbf2|pbf|xml)$");
		private static readonly Regex mrgxApplicationVersionFile = new Regex(@"^ApplicationVersion(_V_(\d+))?\.(pbf2|pbf|xml)$");

		private readonly string mstrFolder;

		public CContentStore(string iFolder)
		{
			mstrFolder = iFolder;
		}

		/// <summary>The newest main file of a course, or null when the server holds none.</summary>
		public SContentMainFile LatestMainFileGet(string iContentShortID)
		{
			SContentMainFile clsResult = null;
			foreach (string strPath in FilesGet())
			{
				Match clsMatch = mrgxMainFile.Match(Path.GetFileName(strPath));
				if (clsMatch.Success && clsMatch.Groups[1].Value == iContentShortID)
				{
					long lngVersion = long.Parse(clsMatch.Groups[2].Value);
					if (clsResult == null || lngVersion > clsResult.Version)
					{
						clsResult = new SContentMainFile { ContentShortID = iContentShortID, Version = lngVersion, Name = Path.GetFileName(strPath), Path = strPath };
					}
				}
			}
			return clsResult;
		}

		/// <summary>The files a main file lists, by name.</summary>
		public SFilesGroupData FilesGroupGet(SContentMainFile iMainFile)
		{
			return ObjectRead<SFilesGroupData>(iMainFile.Path);
		}

		/// <summary>A content file's body by its name, or null when there is no such file.</summary>
		public byte[] FileBodyGet(string iName)
		{
			if (string.IsNullOrEmpty(iName) || iName.IndexOfAny(new[] { '/', '\\' }) >= 0 || iName == "." || iName == "..")
			{
				return null;
			}
			string strPath = FilesGet().FirstOrDefault(strFile => Path.GetFileName(strFile) == iName);
			return strPath == null ? null : File.ReadAllBytes(strPath);
		}

		/// <summary>The ApplicationVersion data the folder holds, newest file version first.</summary>
		public List<SClientApplicationVersionData> ApplicationVersionsGet()
		{
			List<KeyValuePair<long, string>> lstFiles = new List<KeyValuePair<long, string>>();
			foreach (string strPath in FilesGet())
			{
				Match clsMatch = mrgxApplicationVersionFile.Match(Path.GetFileName(strPath));
				if (clsMatch.Success)
				{
					lstFiles.Add(new KeyValuePair<long, string>(clsMatch.Groups[2].Success ? long.Parse(clsMatch.Groups[2].Value) : 0, strPath));
				}
			}
			return lstFiles.OrderByDescending(clsFile => clsFile.Key).Select(clsFile => ObjectRead<SClientApplicationVersionData>(clsFile.Value)).ToList();
		}

		private IEnumerable<string> FilesGet()
		{
			return Directory.Exists(mstrFolder) ? Directory.EnumerateFiles(mstrFolder, "*", SearchOption.AllDirectories) : Enumerable.Empty<string>();
		}

		private static T ObjectRead<T>(string iPath)
		{
			SerializationModesEnum enmMode;
			switch (Path.GetExtension(iPath))
			{
				case ".pbf2":
					enmMode = SerializationModesEnum.ProtoBufBinary2;
					break;
				case ".pbf":
					enmMode = SerializationModesEnum.ProtoBufBinary;
					break;
				default:
					enmMode = SerializationModesEnum.DataContractXML;
					break;
			}
			T objResult = CSerializer.SerializedObjectGet<T>(File.ReadAllBytes(iPath), enmMode);
			if (objResult == null)
			{
				throw new InvalidDataException("The content file " + Path.GetFileName(iPath) + " could not be read as " + typeof(T).Name + ".");
			}
			return objResult;
		}
	}
}
