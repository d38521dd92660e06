/* Stand-in for GetPrivateProfileString of the Windows base API (kernel32.dll), with which UpdateGraf reads the
   products' INI files (versions, protection keys); Mono looks kernel32 up as libkernel32.so. Reads as Windows does:
   section and key without case, the value trimmed of blanks and of one pair of enclosing quotes, the default when
   the file, section or key is missing, at most size - 1 characters (the count copied is returned). The file name is
   taken as Windows takes it: backslashes as separators, each name matched without case; a bare name lies in the
   Windows folder, $WINDIR or /Windows. A null section or key (the lists of names) is not called and gives the
   default. Built by kernel32.targets. */
#include <ctype.h>
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_PATH 4096

/* Finds the file of a Windows name on this file system, each component matched without case; 0 if there is none. */
static int find_file(const char *name, char *found)
{
    char path[MAX_PATH], *part, *rest;
    const char *windir = getenv("WINDIR");

    if (strchr(name, '\\') == NULL && strchr(name, '/') == NULL)
        snprintf(path, sizeof path, "%s/%s", windir != NULL && *windir ? windir : "/Windows", name);
    else
        snprintf(path, sizeof path, "%s", name);
    for (char *p = path; *p; p++)
        if (*p == '\\')
            *p = '/';
    strcpy(found, path[0] == '/' ? "" : ".");
    for (part = strtok_r(path, "/", &rest); part != NULL; part = strtok_r(NULL, "/", &rest))
    {
        size_t length = strlen(found);
        DIR *dir = opendir(length ? found : "/");
        struct dirent *entry;
        char match[256] = "";

        if (dir == NULL)
            return 0;
        /* the name as written first, else the first one that differs only in case */
        while ((entry = readdir(dir)) != NULL && strcmp(match, part) != 0)
            if (strcmp(entry->d_name, part) == 0 || (*match == 0 && strcasecmp(entry->d_name, part) == 0))
                snprintf(match, sizeof match, "%s", entry->d_name);
        closedir(dir);
        if (*match == 0 || length + strlen(match) + 2 >= MAX_PATH)
            return 0;
        sprintf(found + length, "/%s", match);
    }
    return 1;
}

static char *trim(char *text)
{
    char *end = text + strlen(text);

    while (isspace((unsigned char)*text))
        text++;
    while (end > text && isspace((unsigned char)end[-1]))
        *--end = 0;
    return text;
}

static unsigned int copy_out(const char *value, char *returned, unsigned int size)
{
    size_t length = strlen(value);

    if (size == 0)
        return 0;
    if (length > size - 1)
        length = size - 1;
    memcpy(returned, value, length);
    returned[length] = 0;
    return (unsigned int)length;
}

unsigned int GetPrivateProfileString(const char *section, const char *key, const char *defaultValue, char *returned,
                                     unsigned int size, const char *fileName)
{
    char path[MAX_PATH], line[4096];
    int inSection = 0;
    FILE *file;

    if (defaultValue == NULL)
        defaultValue = "";
    if (section == NULL || key == NULL || fileName == NULL || !find_file(fileName, path) || (file = fopen(path, "r")) == NULL)
        return copy_out(defaultValue, returned, size);
    while (fgets(line, sizeof line, file) != NULL)
    {
        char *text = trim(line), *equal;

        if (*text == '[')
        {
            char *close = strchr(text, ']');
            if (close != NULL)
                *close = 0;
            inSection = strcasecmp(trim(text + 1), section) == 0;
        }
        else if (inSection && *text != ';' && (equal = strchr(text, '=')) != NULL)
        {
            char *value;
            size_t length;

            *equal = 0;
            if (strcasecmp(trim(text), key) != 0)
                continue;
            value = trim(equal + 1);
            length = strlen(value);
            if (length >= 2 && (value[0] == '"' || value[0] == '\'') && value[length - 1] == value[0])
            {
                value[length - 1] = 0;
                value++;
            }
            fclose(file);
            return copy_out(value, returned, size);
        }
    }
    fclose(file);
    return copy_out(defaultValue, returned, size);
}
