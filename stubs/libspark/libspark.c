/* Stand-in for the native core library libspark, which is not part of the project.
   It exports the entry points the C# declares with DllImport("libspark"), written from their callers:
   this file has the runtime (init/finit, clock, ports, logging) and the co2 test helpers; config.c the
   configuration, bus.c and link.c the quickbus. */
#include "spark.h"
#include <arpa/inet.h>
#include <errno.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

/* ---- logging: Logger_log (level, subsystem, text, file, line) ---- */
static pthread_mutex_t log_mu = PTHREAD_MUTEX_INITIALIZER;
static FILE *log_file;   /* NULL: stderr */
static const char *levels[] = { "NOLOG", "DIAG", "INFO", "WARN", "ERROR", "FATAL", "SYS" };
static const char *subsystems[] = { "gen", "Config", "ZalsaTor", "Log", "Jetfix", "md", "Api", "Persist", "User",
    "OrderMan", "Assert", "Engine", "Ui", "ExSim", "Mercury", "Testing", "Latency", "DataFlow", "Plugin", "Sdk",
    "Http", "Fix", "iLink3", "ADBridge", "Metric", "Sync", "ML", "WebApiData" };

static void write_line(int level, int sys, const char *text, const char *file, int line)
{
    if (level < L_INFO) return;   /* NoLog and Diag are not written */
    struct timespec ts; struct tm tm; char when[32];
    clock_gettime(CLOCK_REALTIME, &ts);
    localtime_r(&ts.tv_sec, &tm);
    strftime(when, sizeof when, "%Y-%m-%d %H:%M:%S", &tm);
    const char *base = file ? strrchr(file, '/') : NULL;
    if (file && !base) base = strrchr(file, '\\');
    pthread_mutex_lock(&log_mu);
    FILE *f = log_file ? log_file : stderr;
    fprintf(f, "%s.%06ld %-5s %-8s %s", when, ts.tv_nsec / 1000, level < 7 ? levels[level] : "?",
            sys >= 0 && sys < 28 ? subsystems[sys] : "?", text ? text : "");
    if (file && *file) fprintf(f, "  [%s:%d]", base ? base + 1 : file, line);
    fputc('\n', f);
    fflush(f);
    pthread_mutex_unlock(&log_mu);
}

void sp_log(int level, const char *fmt, ...)
{
    char text[2048];
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(text, sizeof text, fmt, ap);
    va_end(ap);
    write_line(level, 0, text, NULL, 0);
}

void sp_log_open(const char *data_path)
{
    FILE *f = NULL;
    if (data_path && *data_path) {
        char dir[4096], path[4200];
        size_t n = strlen(data_path);
        snprintf(dir, sizeof dir, "%s%slogging", data_path, data_path[n - 1] == '/' || data_path[n - 1] == '\\' ? "" : "/");
        mkdir(data_path, 0777);
        mkdir(dir, 0777);
        snprintf(path, sizeof path, "%s/log", dir);
        if (!(f = fopen(path, "a"))) sp_log(L_WARN, "cannot open the log file %s: %s", path, strerror(errno));
    }
    pthread_mutex_lock(&log_mu);
    if (log_file) fclose(log_file);
    log_file = f;
    pthread_mutex_unlock(&log_mu);
}

EXPORT void Logger_log(int level, int subsystem, const char *text, const char *file, int line)
{
    write_line(level, subsystem, text, file, line);
}

/* ---- runtime ---- */
EXPORT void init_spark_lib(void) { sp_log(L_INFO, "libspark stand-in: started, pid %d", (int)getpid()); }

EXPORT void finit_spark_lib(void)
{
    sp_log(L_INFO, "libspark stand-in: finished");
    sp_log_open(NULL);
}

EXPORT uint64_t ll_now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_REALTIME, &ts);
    return (uint64_t)ts.tv_sec * 1000000000u + ts.tv_nsec;
}

/* a loopback port that was free a moment ago */
EXPORT int get_random_port(void)
{
    struct sockaddr_in a = { .sin_family = AF_INET, .sin_addr.s_addr = htonl(INADDR_LOOPBACK) };
    socklen_t n = sizeof a;
    int fd = socket(AF_INET, SOCK_STREAM, 0), port = 0;
    if (fd >= 0 && !bind(fd, (struct sockaddr *)&a, sizeof a) && !getsockname(fd, (struct sockaddr *)&a, &n))
        port = ntohs(a.sin_port);
    if (fd >= 0) close(fd);
    return port;
}

/* ---- co2 test helpers (pelvario.co2.Co2NativeTestMethods) ---- */
/* NativePriceSize: { IntPrice price; long size; long direct_size; } = 24 bytes, where IntPrice is one
   64-bit word: mantissa in the low 56 bits (two's complement, see NativePriceHelpers.decode), exponent
   in the top byte. No market: exponent COCONUT_NAN_EXPONENT (127), mantissa 0, size 0. */
EXPORT void co2_get_nan_price_size(int64_t *ps)
{
    ps[0] = (int64_t)((uint64_t)127 << 56);
    ps[1] = 0;
    ps[2] = 0;
}

/* now, in ns since 1970, as local wall-clock time and as UTC */
EXPORT void co2_get_sample_datetime(uint64_t *local, uint64_t *utc)
{
    uint64_t now = ll_now();
    time_t t = now / 1000000000u;
    struct tm tm;
    localtime_r(&t, &tm);
    *utc = now;
    *local = now + (int64_t)tm.tm_gmtoff * 1000000000;
}
