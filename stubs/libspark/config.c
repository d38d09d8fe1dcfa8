/* Stand-in for libspark: configuration (provide_command_line, initialize_nothrow, initialize_for_test,
   reset, get_buffer, configcheck) and the protobuf wire helpers.

   THE CONFIG FORMAT. The text comes from the file named by `-ConfigServer <file>` (flag matched
   case-insensitively, path relative to the current directory) in the argv given to
   provide_command_line, or directly from initialize_for_test(text). No file: every section is empty.

       # a comment, to the end of the line
       [briribex.config.QuickbusNodeCfg]        one section per C# type, by its full name
       my_port 4 = 7001                          name, protobuf field number, '=', value
       parent_host 2 = "127.0.0.1"

       [briribex.config.System]
       data_path 8 = "/tmp/spark/"
       cmd_args 10 = "-a"                        a repeated field: the line repeated
       cmd_args 10 = "-b"
       dpi_ratio 20 = 1.25                       double: has a '.', an exponent, or is nan/inf
       [some.Type]
       ratio 3 = 0.5f                            float: 'f' suffix
       flag 4 = true; count 5 = -3               ';' may separate entries on one line
       inner 6 = { id 1 = 2  name 2 = "x" }      a nested message, may span lines

   The C side has no schema: the field NUMBER is what gets encoded (the name is for the reader and
   for configcheck), and the value's syntax picks the wire type protobuf-net expects:
     integer (decimal or 0x hex, may be negative), true/false  -> varint (int, long, uint, enum, bool;
                                  enums by number; write doubles with a '.', e.g. 5.0)
     1.5  2e3  nan  inf         -> fixed64 (double)
     1.5f                        -> fixed32 (float)
     "text" (escapes \" \\ \n \t) -> length-delimited (string)
     { entries }                 -> length-delimited (nested message)
   get_buffer(key) returns the section encoded in that order, which `Serializer.Deserialize<T>` of
   protobuf-net parses; a type without a section (or an empty one) gets length 0, i.e. `new T()`. */
#include "spark.h"
#include <ctype.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* ---- byte buffers and protobuf wire helpers ---- */
void sp_put(buf_t *b, const void *d, size_t n)
{
    if (b->n + n > b->cap) {
        b->cap = (b->n + n) * 2 + 64;
        b->p = realloc(b->p, b->cap);
    }
    if (n) memcpy(b->p + b->n, d, n);
    b->n += n;
}
void sp_varint(buf_t *b, uint64_t v)
{
    uint8_t t[10]; int n = 0;
    do { t[n++] = (v & 0x7f) | (v > 0x7f ? 0x80 : 0); v >>= 7; } while (v);
    sp_put(b, t, n);
}
void sp_u32(buf_t *b, uint32_t v)
{
    uint8_t t[4] = { v, v >> 8, v >> 16, v >> 24 };
    sp_put(b, t, 4);
}
void sp_bytes(buf_t *b, const void *d, uint32_t n) { sp_u32(b, n); sp_put(b, d, n); }
void sp_str(buf_t *b, const char *s) { sp_bytes(b, s ? s : "", s ? strlen(s) : 0); }

static int get_varint(const uint8_t **p, const uint8_t *end, uint64_t *v)
{
    *v = 0;
    for (int sh = 0; *p < end && sh < 64; sh += 7) {
        uint8_t c = *(*p)++;
        *v |= (uint64_t)(c & 0x7f) << sh;
        if (!(c & 0x80)) return 0;
    }
    return -1;
}
int sp_pb_next(const uint8_t **p, const uint8_t *end, uint32_t *field, int *wt, uint64_t *v, const uint8_t **d)
{
    uint64_t k;
    if (*p >= end) return 0;
    if (get_varint(p, end, &k)) return -1;
    *field = k >> 3; *wt = k & 7; *d = *p;
    switch (*wt) {
    case 0: return get_varint(p, end, v) ? -1 : 1;
    case 1: case 5: {
        int n = *wt == 1 ? 8 : 4;
        if (end - *p < n) return -1;
        *v = 0; memcpy(v, *p, n); *p += n; return 1;   /* little-endian host */
    }
    case 2:
        if (get_varint(p, end, v) || *v > (uint64_t)(end - *p)) return -1;
        *d = *p; *p += *v; return 1;
    }
    return -1;
}
int sp_pb_find(const uint8_t *p, const uint8_t *end, uint32_t field, uint64_t *v, const uint8_t **d)
{
    uint32_t f; int wt, found = 0; uint64_t v1; const uint8_t *d1;
    while (p && sp_pb_next(&p, end, &f, &wt, &v1, &d1) > 0)
        if (f == field) { *v = v1; *d = d1; found = 1; }
    return found;
}
void sp_pb_uint(buf_t *b, uint32_t field, uint64_t v) { sp_varint(b, (uint64_t)field << 3); sp_varint(b, v); }
void sp_pb_double(buf_t *b, uint32_t field, double v) { sp_varint(b, (uint64_t)field << 3 | 1); sp_put(b, &v, 8); }
void sp_pb_bytes(buf_t *b, uint32_t field, const void *d, size_t n)
{
    sp_varint(b, (uint64_t)field << 3 | 2); sp_varint(b, n); sp_put(b, d, n);
}
void sp_pb_string(buf_t *b, uint32_t field, const char *s) { sp_pb_bytes(b, field, s ? s : "", s ? strlen(s) : 0); }

/* ---- the text format ---- */
typedef struct { const char *s, *e; int line; char err[300]; } cp_t;

static int fail(cp_t *c, const char *m) { snprintf(c->err, sizeof c->err, "line %d: %s", c->line, m); return -1; }
static void skip(cp_t *c)
{
    while (c->s < c->e) {
        if (*c->s == '#') while (c->s < c->e && *c->s != '\n') c->s++;
        else if (isspace((unsigned char)*c->s) || *c->s == ';') { if (*c->s == '\n') c->line++; c->s++; }
        else break;
    }
}
static size_t word(cp_t *c, char *w, size_t cap)   /* letters, digits, _ . + - */
{
    size_t n = 0;
    while (c->s < c->e && (isalnum((unsigned char)*c->s) || strchr("_.+-", *c->s))) {
        if (n + 1 < cap) w[n++] = *c->s;
        c->s++;
    }
    w[n] = 0;
    return n;
}
static int is_int(const char *w)
{
    if (*w == '-' || *w == '+') w++;
    if (w[0] == '0' && (w[1] == 'x' || w[1] == 'X')) { w += 2; if (!*w) return 0; while (isxdigit((unsigned char)*w)) w++; return !*w; }
    if (!*w) return 0;
    while (isdigit((unsigned char)*w)) w++;
    return !*w;
}
static int value(cp_t *c, buf_t *out, uint32_t num);

static int msg(cp_t *c, buf_t *out, int nested)
{
    char w[128];
    for (;;) {
        skip(c);
        if (c->s >= c->e) return nested ? fail(c, "missing }") : 0;
        if (*c->s == '}') {
            if (!nested) return fail(c, "unexpected }");
            c->s++;
            return 0;
        }
        if (!isalpha((unsigned char)*c->s) && *c->s != '_') return fail(c, "expected a field name");
        word(c, w, sizeof w);
        skip(c);
        if (!word(c, w, sizeof w) || !is_int(w) || *w == '-') return fail(c, "expected a field number after the name");
        unsigned long num = strtoul(w, NULL, 0);
        if (num < 1 || num > 536870911) return fail(c, "field number out of range");
        skip(c);
        if (c->s >= c->e || *c->s != '=') return fail(c, "expected '='");
        c->s++;
        skip(c);
        if (value(c, out, num)) return -1;
    }
}

static int value(cp_t *c, buf_t *out, uint32_t num)
{
    char w[128], *end;
    if (c->s >= c->e) return fail(c, "missing value");
    if (*c->s == '"') {
        buf_t s = { 0 };
        for (c->s++; c->s < c->e && *c->s != '"'; c->s++) {
            char ch = *c->s;
            if (ch == '\n') break;
            if (ch == '\\' && c->s + 1 < c->e) {
                ch = *++c->s;
                ch = ch == 'n' ? '\n' : ch == 't' ? '\t' : ch;
            }
            sp_put(&s, &ch, 1);
        }
        if (c->s >= c->e || *c->s != '"') { free(s.p); return fail(c, "unterminated string"); }
        c->s++;
        sp_varint(out, (uint64_t)num << 3 | 2); sp_varint(out, s.n); sp_put(out, s.p, s.n);
        free(s.p);
        return 0;
    }
    if (*c->s == '{') {
        buf_t m = { 0 };
        c->s++;
        if (msg(c, &m, 1)) { free(m.p); return -1; }
        sp_varint(out, (uint64_t)num << 3 | 2); sp_varint(out, m.n); sp_put(out, m.p, m.n);
        free(m.p);
        return 0;
    }
    size_t n = word(c, w, sizeof w);
    if (!n) return fail(c, "bad value");
    if (!strcmp(w, "true") || !strcmp(w, "false")) {
        sp_varint(out, (uint64_t)num << 3); sp_varint(out, w[0] == 't');
        return 0;
    }
    if (is_int(w)) {
        errno = 0;
        uint64_t v = w[0] == '-' ? (uint64_t)strtoll(w, NULL, 0) : strtoull(w, NULL, 0);
        if (errno) return fail(c, "integer out of range");
        sp_varint(out, (uint64_t)num << 3); sp_varint(out, v);   /* negative: 10 bytes, as protobuf-net writes */
        return 0;
    }
    if (w[n - 1] == 'f' || w[n - 1] == 'F') {
        w[n - 1] = 0;
        float f = strtof(w, &end);
        if (n > 1 && !*end) { sp_varint(out, (uint64_t)num << 3 | 5); sp_put(out, &f, 4); return 0; }
        w[n - 1] = 'f';
    }
    double d = strtod(w, &end);
    if (*end) return fail(c, "bad value (numbers: 5, 0x1f, -2, 1.5, 1.5f; strings in quotes)");
    sp_varint(out, (uint64_t)num << 3 | 1); sp_put(out, &d, 8);
    return 0;
}

/* ---- the config store ---- */
typedef struct { char *name; const char *text; size_t len; buf_t pb; } section_t;
static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static char *cfg_text, *cfg_path;
static section_t *secs;
static int nsecs, loaded;

static void clear(void)
{
    for (int i = 0; i < nsecs; i++) { free(secs[i].name); free(secs[i].pb.p); }
    free(secs); free(cfg_text);
    secs = NULL; cfg_text = NULL; nsecs = 0; loaded = 0;
}

/* parses text (taken over) into sections; on failure writes "origin:line: message" to err */
static int load(char *text, const char *origin, char *err, int cap)
{
    clear();
    cfg_text = text;
    section_t *cur = NULL;
    int line = 1;
    for (char *p = text; *p; line++) {
        char *eol = strchr(p, '\n'), *q = p;
        if (!eol) eol = p + strlen(p);
        while (q < eol && (*q == ' ' || *q == '\t')) q++;
        if (*q == '[') {
            char *close = memchr(q, ']', eol - q);
            if (!close) { snprintf(err, cap, "%s:%d: missing ']'", origin, line); return -1; }
            secs = realloc(secs, (nsecs + 1) * sizeof *secs);
            cur = &secs[nsecs++];
            memset(cur, 0, sizeof *cur);
            cur->name = strndup(q + 1, close - q - 1);
            for (int i = 0; i < nsecs - 1; i++)
                if (!strcmp(secs[i].name, cur->name)) { snprintf(err, cap, "%s:%d: section [%s] given twice", origin, line, cur->name); return -1; }
            cur->text = *eol ? eol + 1 : eol;
            cp_t c = { cur->text, NULL, line + 1 };
            /* the section runs to the next line starting with '[' */
            char *n = (char *)cur->text;
            while (*n) {
                char *t = n, *nl = strchr(n, '\n');
                while (*t == ' ' || *t == '\t') t++;
                if (*t == '[') break;
                n = nl ? nl + 1 : n + strlen(n);
            }
            c.e = n; cur->len = n - cur->text;
            if (msg(&c, &cur->pb, 0)) { snprintf(err, cap, "%s: [%s] %s", origin, cur->name, c.err); return -1; }
        } else if (q < eol && *q != '#' && !cur) {
            snprintf(err, cap, "%s:%d: text before the first [section]", origin, line); return -1;
        }
        p = *eol ? eol + 1 : eol;
    }
    loaded = 1;
    /* the native log goes where LogUtil looks for it: <System.data_path>/logging/log */
    const uint8_t *d, *p, *end; int len, wt; uint32_t f; uint64_t v;
    char *dp = NULL;
    if ((p = sp_config_section("briribex.config.System", &len)))
        for (end = p + len; sp_pb_next(&p, end, &f, &wt, &v, &d) > 0;)
            if (f == 8 && wt == 2) { free(dp); dp = strndup((const char *)d, v); }
    sp_log_open(dp);
    free(dp);
    return 0;
}

static int ensure_loaded(char *err, int cap)
{
    if (loaded) return 0;
    if (!cfg_path) return load(strdup(""), "(none)", err, cap);
    FILE *f = fopen(cfg_path, "rb");
    if (!f) { snprintf(err, cap, "cannot read the config file '%s': %s", cfg_path, strerror(errno)); return -1; }
    buf_t b = { 0 };
    char chunk[4096]; size_t n;
    while ((n = fread(chunk, 1, sizeof chunk, f))) sp_put(&b, chunk, n);
    fclose(f);
    sp_put(&b, "", 1);
    int r = load((char *)b.p, cfg_path, err, cap);
    if (r) clear();
    return r;
}

const uint8_t *sp_config_section(const char *key, int *len)
{
    for (int i = 0; i < nsecs; i++)
        if (!strcmp(secs[i].name, key) && secs[i].pb.n) { *len = secs[i].pb.n; return secs[i].pb.p; }
    *len = 0;
    return NULL;
}

/* ---- exports ---- */
EXPORT void provide_command_line(char **argv, int argc)
{
    pthread_mutex_lock(&mu);
    for (int i = 0; i + 1 < argc; i++)
        if (argv[i] && !strcasecmp(argv[i], "-configserver") && argv[i + 1]) {
            free(cfg_path);
            cfg_path = strdup(argv[i + 1]);
        }
    pthread_mutex_unlock(&mu);
}

EXPORT int initialize_nothrow(char *buf, int cap)
{
    char err[1024] = "";
    pthread_mutex_lock(&mu);
    int r = ensure_loaded(err, sizeof err);
    pthread_mutex_unlock(&mu);
    if (r) {
        sp_log(L_ERROR, "config: %s", err);
        if (buf && cap > 0) snprintf(buf, cap, "%s", err);
    }
    return r == 0;
}

EXPORT void initialize_for_test(const char *text)
{
    char err[1024];
    pthread_mutex_lock(&mu);
    if (load(strdup(text ? text : ""), "(test config)", err, sizeof err)) {
        sp_log(L_ERROR, "config: %s", err);
        clear();
        load(strdup(""), "(test config)", err, sizeof err);
    }
    pthread_mutex_unlock(&mu);
}

EXPORT void reset(void)
{
    pthread_mutex_lock(&mu);
    clear();
    pthread_mutex_unlock(&mu);
}

EXPORT const uint8_t *get_buffer(const char *key, int *len)
{
    char err[1024];
    pthread_mutex_lock(&mu);
    const uint8_t *r = NULL;
    *len = 0;
    if (!ensure_loaded(err, sizeof err)) r = sp_config_section(key, len);
    pthread_mutex_unlock(&mu);
    return r;   /* valid until reset/initialize_for_test; the C# copies it at once */
}

/* prints the named sections as written, with their encoded size; no names: every section */
EXPORT void configcheck(int n, char **keys)
{
    char err[1024];
    pthread_mutex_lock(&mu);
    if (ensure_loaded(err, sizeof err)) printf("config error: %s\n", err);
    else if (n == 0) {
        printf("# config: %s, %d sections\n", cfg_path ? cfg_path : "(none)", nsecs);
        for (int i = 0; i < nsecs; i++) printf("[%s]  # %zu bytes\n%.*s", secs[i].name, secs[i].pb.n, (int)secs[i].len, secs[i].text);
    }
    for (int k = 0; k < n; k++) {
        int i = 0;
        while (i < nsecs && strcmp(secs[i].name, keys[k])) i++;
        if (i < nsecs) printf("[%s]  # %zu bytes\n%.*s", secs[i].name, secs[i].pb.n, (int)secs[i].len, secs[i].text);
        else printf("[%s]  # no such section: defaults\n", keys[k]);
    }
    fflush(stdout);
    pthread_mutex_unlock(&mu);
}
