/* Stand-in for Windows kernel32's INI functions GetPrivateProfileString and
   WritePrivateProfileString, as AutoUpdate.IniFiles (001_Instances) calls them through
   [DllImport("kernel32")]. Mono loads this file as libkernel32.so and passes the strings
   as UTF-8; sizes are in bytes, as for the ANSI functions.
   Build: gcc -shared -fPIC -o libkernel32.so kernel32.c */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* The whole file, NUL-terminated; NULL if it can't be read. */
static char *load(const char *path)
{
    FILE *f = path ? fopen(path, "rb") : NULL;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    rewind(f);
    char *s = malloc(n + 1);
    n = (long)fread(s, 1, n, f);
    s[n] = 0;
    fclose(f);
    return s;
}

static void trim(const char **b, const char **e)
{
    while (*b < *e && isspace((unsigned char)**b)) (*b)++;
    while (*e > *b && isspace((unsigned char)(*e)[-1])) (*e)--;
}

static int same(const char *b, const char *e, const char *name)
{
    size_t n = strlen(name);
    return (size_t)(e - b) == n && strncasecmp(b, name, n) == 0;
}

/* One line [b, e): 0 blank, 1 "[name]", 2 "name=value", 3 anything else. */
static int parse(const char *b, const char *e, const char **nb, const char **ne, const char **vb, const char **ve)
{
    trim(&b, &e);
    if (b == e) return 0;
    const char *c = memchr(b, *b == '[' ? ']' : '=', e - b);
    if (!c || *b == ';') return 3;
    if (*b == '[') { *nb = b + 1; *ne = c; trim(nb, ne); return 1; }
    *nb = b; *ne = c; trim(nb, ne);
    *vb = c + 1; *ve = e; trim(vb, ve);
    return 2;
}

/* End of the line that starts at b: its '\n' or the final NUL. */
static const char *eol(const char *b)
{
    const char *e = strchr(b, '\n');
    return e ? e : b + strlen(b);
}

/* The key's value in the section, or def when the file, section or key is missing;
   cut to size - 1 bytes. Returns the bytes copied. */
int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    const char *v = def ? def : "", *ve = v + strlen(v), *nb, *ne, *vb, *vend;
    char *text = section && key ? load(path) : NULL;
    int in = 0;
    for (const char *b = text ? text : "", *e; *b; b = e + (*e != 0)) {
        e = eol(b);
        int t = parse(b, e, &nb, &ne, &vb, &vend);
        if (t == 1) in = same(nb, ne, section);
        else if (t == 2 && in && same(nb, ne, key)) { v = vb; ve = vend; break; }
    }
    size_t n = ve - v;
    if (size <= 0) n = 0;
    else if (n > (size_t)size - 1)
        for (n = size - 1; n > 0 && (v[n] & 0xC0) == 0x80; n--) ; /* not inside a UTF-8 character */
    if (size > 0) { memcpy(ret, v, n); ret[n] = 0; }
    free(text);
    return (int)n;
}

/* Sets key=val in the section, adding the file, section or key as needed; a NULL val
   removes the key, a NULL key the section. Returns nonzero on success (IniFiles declares
   the result as long). */
int64_t WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    if (!section || !path) return 0;
    char *text = load(path);
    const char *src = text ? text : "", *nb, *ne, *vb, *ve;
    size_t len = strlen(src), hb = len, he = len, kb = len, ke = len, ins = len;
    int in = 0, hs = 0, hk = 0;
    for (const char *b = src, *e; *b; b = e + (*e != 0)) {
        e = eol(b);
        size_t next = e - src + (*e != 0);
        int t = parse(b, e, &nb, &ne, &vb, &ve);
        if (t == 1 && in) { he = b - src; break; }
        if (t == 1 && same(nb, ne, section)) { in = hs = 1; hb = b - src; }
        else if (in && key && t == 2 && !hk && same(nb, ne, key)) { hk = 1; kb = b - src; ke = next; }
        if (in && t) ins = next; /* after the section's last line that is not blank */
    }
    int change = key ? hk || val : hs; /* nothing to remove is no change */
    FILE *f = change ? fopen(path, "wb") : NULL;
    if (!f) { free(text); return !change; }
    if (!key) { fwrite(src, 1, hb, f); fputs(src + he, f); }
    else if (hk) {
        fwrite(src, 1, kb, f);
        if (val) fprintf(f, "%s=%s\r\n", key, val);
        fputs(src + ke, f);
    } else {
        size_t at = hs ? ins : len;
        fwrite(src, 1, at, f);
        if (at && src[at - 1] != '\n') fputs("\r\n", f);
        if (!hs) fprintf(f, "[%s]\r\n", section);
        fprintf(f, "%s=%s\r\n", key, val);
        fputs(src + at, f);
    }
    free(text);
    return fclose(f) == 0;
}
