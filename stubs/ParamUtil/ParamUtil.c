/* Stand-in for the native ParamUtil.dll, which can't be had here. Built into libParamUtil.so,
   to which Mono resolves Form1's [DllImport("ParamUtil.dll")]. It keeps two file slots
   (0 the left file, 1 the comparison file), each with the values of parameters 0..10000.
   A parameter file is plain text, one parameter a line: its number and its value. */
#include <stdio.h>
#include <string.h>

#define PARAM_COUNT 10001
#define SLOT_COUNT 2

static int g_values[SLOT_COUNT][PARAM_COUNT];
static char g_present[SLOT_COUNT][PARAM_COUNT];

static int valid(int no, int slot)
{
    return no >= 0 && no < PARAM_COUNT && slot >= 0 && slot < SLOT_COUNT;
}

/* Returns nonzero when every line of the file is a parameter; only then is the slot replaced. */
int ParamLoadFile(const char *path, int slot)
{
    static int values[PARAM_COUNT];
    static char present[PARAM_COUNT];
    char line[256], rest;
    int no, value;
    FILE *f;

    if (!valid(0, slot) || (f = fopen(path, "r")) == NULL)
        return 0;
    memset(values, 0, sizeof values);
    memset(present, 0, sizeof present);
    while (fgets(line, sizeof line, f) != NULL)
    {
        if (sscanf(line, "%d %d %c", &no, &value, &rest) != 2 || !valid(no, slot))
        {
            fclose(f);
            return 0;
        }
        values[no] = value;
        present[no] = 1;
    }
    fclose(f);
    memcpy(g_values[slot], values, sizeof values);
    memcpy(g_present[slot], present, sizeof present);
    return 1;
}

/* Writes the parameters that the slot's file held or that were put since. */
int ParamSaveFile(const char *path, int slot)
{
    FILE *f;
    int no;

    if (!valid(0, slot) || (f = fopen(path, "w")) == NULL)
        return 0;
    for (no = 0; no < PARAM_COUNT; no++)
    {
        if (g_present[slot][no])
            fprintf(f, "%d %d\n", no, g_values[slot][no]);
    }
    return fclose(f) == 0;
}

int ParamGetValue(int no, int slot)
{
    return valid(no, slot) ? g_values[slot][no] : 0;
}

int ParamPutValue(int no, int value, int slot)
{
    if (!valid(no, slot))
        return 0;
    g_values[slot][no] = value;
    g_present[slot][no] = 1;
    return 1;
}
