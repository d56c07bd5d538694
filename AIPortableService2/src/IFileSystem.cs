/*
 * Abstracts file storage so that each folder or file is addressed by a storage type plus a path
 * within that storage. It covers checking for and creating folders, listing files, appending text
 * or bytes, replacing or reading a file's bytes, and deleting files.
 */
using System.Collections.Generic;


namespace AIPortableService2
{

public interface IFileSystem
{
string FolderNameGet(
	StorageTypesEnum iStorageType,
	string iPath);

bool FolderExist(
	StorageTypesEnum iStorageType,
	string iPath);

void FolderCreate(
	StorageTypesEnum iStorageType,
	string iPath);

List<string> FilesGet(
	StorageTypesEnum iStorageType,
	string iPath);

void AppendAllText(
	StorageTypesEnum iStorageType,
	string iPath,
	string iText);

void FileDataAppend(
	StorageTypesEnum iStorageType,
	string iPath,
	byte[] iData);

void FileDelete(
	StorageTypesEnum iStorageType,
	string iPath);

void FileDataReplace(
	StorageTypesEnum iStorageType,
	string iPath,
	byte[] iData);

byte[] FileDataRead(
	StorageTypesEnum iStorageType,
	string iPath);
}
}
