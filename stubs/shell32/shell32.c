/* Stand-in for SHGetFolderPath of the Windows shell (shell32.dll), which WindowsSpecialFolders calls for
   the all-users Start menu, Programs and Desktop folders; Mono looks shell32.dll up as libshell32.so.
   The folders lie in the all-users profile as on Windows XP: $ALLUSERSPROFILE/Start Menu, its Programs,
   and $ALLUSERSPROFILE/Desktop. Without ALLUSERSPROFILE the profile is "/Documents and Settings/All Users"
   (the system drive taken as /, as the suite does for WSIOTEMP). Built by shell32.targets. */
#include <errno.h>
#include <iconv.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define CSIDL_COMMON_STARTMENU 0x16
#define CSIDL_COMMON_PROGRAMS 0x17
#define CSIDL_COMMON_DESKTOPDIRECTORY 0x19
#define CSIDL_FLAG_CREATE 0x8000
#define CSIDL_FLAG_MASK 0xFF00
#define MAX_PATH 260
#define S_OK 0
#define S_FALSE 1
#define E_FAIL ((int)0x80004005)
#define E_INVALIDARG ((int)0x80070057)

/* Creates the folder and the ones above it. */
static int make_folders(char *path)
{
    for (char *p = path + 1; *p; p++)
        if (*p == '/')
        {
            *p = 0;
            mkdir(path, 0755);
            *p = '/';
        }
    return mkdir(path, 0755) == 0 || errno == EEXIST;
}

/* pszPath receives the folder (at least MAX_PATH bytes, UTF-8 as Mono passes it). S_FALSE: the folder
   does not exist and CSIDL_FLAG_CREATE was not given. */
int SHGetFolderPath(void *hwndOwner, int nFolder, void *hToken, unsigned int dwFlags, char *pszPath)
{
    const char *profile = getenv("ALLUSERSPROFILE");
    const char *folder;
    char path[MAX_PATH];
    struct stat st;

    switch (nFolder & ~CSIDL_FLAG_MASK)
    {
    case CSIDL_COMMON_STARTMENU: folder = "Start Menu"; break;
    case CSIDL_COMMON_PROGRAMS: folder = "Start Menu/Programs"; break;
    case CSIDL_COMMON_DESKTOPDIRECTORY: folder = "Desktop"; break;
    default: return E_INVALIDARG;
    }
    if (profile == NULL || *profile == 0)
        profile = "/Documents and Settings/All Users";
    if (snprintf(path, sizeof path, "%s/%s", profile, folder) >= (int)sizeof path)
        return E_FAIL;
    if ((nFolder & CSIDL_FLAG_CREATE) && !make_folders(path))
        return E_FAIL;
    if (stat(path, &st) != 0 || !S_ISDIR(st.st_mode))
        return S_FALSE;
    strcpy(pszPath, path);
    return S_OK;
}

/* The wide form, which a DllImport with CharSet.Unicode finds first (SHGetFolderPathW, as on Windows): the same
   folder, written as UTF-16 into pszPath (at least MAX_PATH characters). */
int SHGetFolderPathW(void *hwndOwner, int nFolder, void *hToken, unsigned int dwFlags, unsigned short *pszPath)
{
    char path[MAX_PATH * 4];
    int hr = SHGetFolderPath(hwndOwner, nFolder, hToken, dwFlags, path);
    if (hr != S_OK)
        return hr;
    iconv_t cd = iconv_open("UTF-16LE", "UTF-8");
    char *in = path, *out = (char *)pszPath;
    size_t inleft = strlen(path), outleft = (MAX_PATH - 1) * sizeof *pszPath;
    size_t done = cd == (iconv_t)-1 ? (size_t)-1 : iconv(cd, &in, &inleft, &out, &outleft);
    if (cd != (iconv_t)-1)
        iconv_close(cd);
    if (done == (size_t)-1)
        return E_FAIL;
    *(unsigned short *)out = 0;
    return S_OK;
}
