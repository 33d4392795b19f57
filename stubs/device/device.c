/*
 * Stand-in for the handheld device's DLLs (coredll, cellcore, BthUtil, PocketOutlook): only the
 * functions the project calls. Every piece of device state lives in the folder named by the
 * environment variable CEDEVICE_DIR (the working folder when unset):
 *   registry.txt  the registry, one key ("K<TAB>path") or value ("V<TAB>path<TAB>name<TAB>type<TAB>hex") a line
 *   state.txt     radio, Bluetooth, SIM, wake-up, screen, sound and process state, "name=value" a line
 *   device.log    what the device was asked to do, a line a call, for a person to read
 *   calls.txt     call events a tester writes: "call" (new call, media mode, connected) or "hangup"
 *   calendar.txt  appointments: start<TAB>end<TAB>busy status 0-3<TAB>all day 0/1<TAB>subject
 * Strings come in as UTF-16, as the device passes them. Windows are looked up on the X display.
 */
#include <ctype.h>
#include <math.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>
#include <X11/Xatom.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

typedef uint16_t wchar;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* ---------- common ---------- */

static void path_of(char *out, size_t n, const char *file)
{
    const char *dir = getenv("CEDEVICE_DIR");
    snprintf(out, n, "%s/%s", dir && *dir ? dir : ".", file);
}

static void utf8(const wchar *s, char *out, size_t n)
{
    size_t o = 0;
    for (; s && *s && o + 4 < n; s++) {
        unsigned c = *s;
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = 0xC0 | (c >> 6); out[o++] = 0x80 | (c & 0x3F); }
        else { out[o++] = 0xE0 | (c >> 12); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = 0;
}

static void log_line(const char *fmt, ...)
{
    char path[1024], when[32];
    path_of(path, sizeof path, "device.log");
    FILE *f = fopen(path, "a");
    if (!f) return;
    time_t t = time(NULL);
    strftime(when, sizeof when, "%Y-%m-%d %H:%M:%S", localtime(&t));
    fprintf(f, "%s ", when);
    va_list ap;
    va_start(ap, fmt);
    vfprintf(f, fmt, ap);
    va_end(ap);
    fputc('\n', f);
    fclose(f);
}

static int get_state(const char *name, char *value, size_t n)
{
    char path[1024], line[1200];
    size_t len = strlen(name);
    int found = 0;
    path_of(path, sizeof path, "state.txt");
    FILE *f = fopen(path, "r");
    if (!f) return 0;
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\n")] = 0;
        if (!strncmp(line, name, len) && line[len] == '=') {
            snprintf(value, n, "%s", line + len + 1);
            found = 1;
        }
    }
    fclose(f);
    return found;
}

static long get_state_int(const char *name, long fallback)
{
    char v[64];
    return get_state(name, v, sizeof v) ? strtol(v, NULL, 10) : fallback;
}

static void set_state(const char *name, const char *value)
{
    char path[1024], tmp[1100], line[1200];
    size_t len = strlen(name);
    path_of(path, sizeof path, "state.txt");
    snprintf(tmp, sizeof tmp, "%s.new", path);
    FILE *in = fopen(path, "r"), *out = fopen(tmp, "w");
    if (!out) { if (in) fclose(in); return; }
    while (in && fgets(line, sizeof line, in))
        if (strncmp(line, name, len) || line[len] != '=') fputs(line, out);
    fprintf(out, "%s=%s\n", name, value);
    if (in) fclose(in);
    fclose(out);
    rename(tmp, path);
}

static void set_state_int(const char *name, long value)
{
    char v[32];
    snprintf(v, sizeof v, "%ld", value);
    set_state(name, v);
}

static double now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000.0 + ts.tv_nsec / 1e6;
}

/* ---------- registry (coredll Reg*) ---------- */

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_MORE_DATA 234
#define MAX_ENTRIES 512
#define MAX_HANDLES 256

typedef struct { char key[300]; char name[100]; uint32_t type; int len; unsigned char data[1024]; int is_value; } reg_entry;
static reg_entry reg[MAX_ENTRIES];
static int reg_count;
static char handles[MAX_HANDLES][300];

static void reg_load(void)
{
    char path[1024], line[3000];
    reg_count = 0;
    path_of(path, sizeof path, "registry.txt");
    FILE *f = fopen(path, "r");
    if (!f) return;
    while (reg_count < MAX_ENTRIES && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        reg_entry *e = &reg[reg_count];
        memset(e, 0, sizeof *e);
        char *field[5] = {0};
        int n = 0;
        for (char *p = line; p && n < 5; n++) { field[n] = p; p = strchr(p, '\t'); if (p) *p++ = 0; }
        if (n >= 2 && !strcmp(field[0], "K")) {
            snprintf(e->key, sizeof e->key, "%s", field[1]);
        } else if (n >= 4 && !strcmp(field[0], "V")) {
            e->is_value = 1;
            snprintf(e->key, sizeof e->key, "%s", field[1]);
            snprintf(e->name, sizeof e->name, "%s", field[2]);
            e->type = (uint32_t)strtoul(field[3], NULL, 10);
            for (const char *h = n > 4 ? field[4] : ""; h[0] && h[1] && e->len < (int)sizeof e->data; h += 2) {
                unsigned b;
                sscanf(h, "%2x", &b);
                e->data[e->len++] = (unsigned char)b;
            }
        } else continue;
        reg_count++;
    }
    fclose(f);
}

static void reg_save(void)
{
    char path[1024], tmp[1100];
    path_of(path, sizeof path, "registry.txt");
    snprintf(tmp, sizeof tmp, "%s.new", path);
    FILE *f = fopen(tmp, "w");
    if (!f) return;
    for (int i = 0; i < reg_count; i++) {
        reg_entry *e = &reg[i];
        if (!e->is_value) { fprintf(f, "K\t%s\n", e->key); continue; }
        fprintf(f, "V\t%s\t%s\t%u\t", e->key, e->name, e->type);
        for (int b = 0; b < e->len; b++) fprintf(f, "%02x", e->data[b]);
        fputc('\n', f);
    }
    fclose(f);
    rename(tmp, path);
}

static int reg_find(const char *key, const char *name)
{
    for (int i = 0; i < reg_count; i++)
        if (!strcasecmp(reg[i].key, key) && (name ? reg[i].is_value && !strcasecmp(reg[i].name, name) : !reg[i].is_value))
            return i;
    return -1;
}

/* Resolves a root or open handle plus a sub key into "HKLM\Software\..." form; 0 when unknown. */
static int reg_path(uint32_t hKey, const wchar *sub, char *out, size_t n)
{
    static const char *roots[] = { "HKCR", "HKCU", "HKLM", "HKU" };
    char base[300], s[300];
    if (hKey >= 0x80000000u && hKey <= 0x80000003u) snprintf(base, sizeof base, "%s", roots[hKey - 0x80000000u]);
    else if (hKey >= 1 && hKey <= MAX_HANDLES && handles[hKey - 1][0]) snprintf(base, sizeof base, "%s", handles[hKey - 1]);
    else return 0;
    utf8(sub, s, sizeof s);
    char *p = s;
    while (*p == '\\') p++;
    size_t len = strlen(p);
    while (len && p[len - 1] == '\\') p[--len] = 0;
    if (*p) snprintf(out, n, "%s\\%s", base, p); else snprintf(out, n, "%s", base);
    return 1;
}

static uint32_t reg_handle(const char *key)
{
    for (int i = 0; i < MAX_HANDLES; i++)
        if (!handles[i][0]) { snprintf(handles[i], sizeof handles[i], "%s", key); return (uint32_t)i + 1; }
    return 0;
}

int RegOpenKeyEx(uint32_t hKey, const wchar *sub, uint32_t options, uint32_t sam, uint32_t *result)
{
    char key[300];
    int rc = ERROR_FILE_NOT_FOUND;
    pthread_mutex_lock(&lock);
    reg_load();
    if (reg_path(hKey, sub, key, sizeof key) && (strchr(key, '\\') == NULL || reg_find(key, NULL) >= 0)) {
        *result = reg_handle(key);
        rc = 0;
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

int RegCreateKeyEx(uint32_t hKey, const wchar *sub, int reserved, const wchar *cls, int options, int sam,
                   int security, uint32_t *result, int disposition)
{
    char key[300];
    pthread_mutex_lock(&lock);
    reg_load();
    if (!reg_path(hKey, sub, key, sizeof key)) { pthread_mutex_unlock(&lock); return ERROR_INVALID_HANDLE; }
    if (reg_find(key, NULL) < 0 && reg_count < MAX_ENTRIES) {
        memset(&reg[reg_count], 0, sizeof reg[0]);
        snprintf(reg[reg_count++].key, sizeof reg[0].key, "%s", key);
        reg_save();
        log_line("registry: created key %s", key);
    }
    *result = reg_handle(key);
    pthread_mutex_unlock(&lock);
    return 0;
}

int RegCloseKey(uint32_t hKey)
{
    if (hKey < 1 || hKey > MAX_HANDLES) return ERROR_INVALID_HANDLE;
    pthread_mutex_lock(&lock);
    handles[hKey - 1][0] = 0;
    pthread_mutex_unlock(&lock);
    return 0;
}

int RegQueryValueEx(uint32_t hKey, const wchar *name, int reserved, uint32_t *type, unsigned char *data, int *cbData)
{
    char key[300], n[100];
    int rc = ERROR_FILE_NOT_FOUND, i;
    pthread_mutex_lock(&lock);
    reg_load();
    utf8(name, n, sizeof n);
    if (!reg_path(hKey, NULL, key, sizeof key)) rc = ERROR_INVALID_HANDLE;
    else if ((i = reg_find(key, n)) >= 0) {
        int copy = reg[i].len < *cbData ? reg[i].len : *cbData;
        if (data) memcpy(data, reg[i].data, copy);
        if (type) *type = reg[i].type;
        rc = reg[i].len > *cbData ? ERROR_MORE_DATA : 0;
        *cbData = reg[i].len;
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

int RegSetValueEx(uint32_t hKey, const wchar *name, int reserved, uint32_t type, const unsigned char *data, int cbData)
{
    char key[300], n[100];
    int i;
    pthread_mutex_lock(&lock);
    reg_load();
    utf8(name, n, sizeof n);
    if (!reg_path(hKey, NULL, key, sizeof key) || reg_find(key, NULL) < 0) { pthread_mutex_unlock(&lock); return ERROR_INVALID_HANDLE; }
    if ((i = reg_find(key, n)) < 0) {
        if (reg_count == MAX_ENTRIES) { pthread_mutex_unlock(&lock); return ERROR_MORE_DATA; }
        i = reg_count++;
        memset(&reg[i], 0, sizeof reg[i]);
        reg[i].is_value = 1;
        snprintf(reg[i].key, sizeof reg[i].key, "%s", key);
        snprintf(reg[i].name, sizeof reg[i].name, "%s", n);
    }
    reg[i].type = type;
    reg[i].len = cbData < (int)sizeof reg[i].data ? cbData : (int)sizeof reg[i].data;
    memcpy(reg[i].data, data, reg[i].len);
    reg_save();
    pthread_mutex_unlock(&lock);
    return 0;
}

/* ---------- TAPI (coredll line*, cellcore lineGet/SetEquipmentState, lineRegister) ---------- */

#define LINEERR_BADDEVICEID 0x80000002
#define LINEERR_INVALAPPHANDLE 0x80000015
#define LINEERR_INVALLINEHANDLE 0x8000002B
#define LINEERR_OPERATIONFAILED 0x80000048
#define LINE_CALLINFO 1
#define LINE_CALLSTATE 2
#define LINE_DEVSPECIFIC 4
#define LINE_APPNEWCALL 23
#define LINECALLINFOSTATE_MEDIAMODE 0x10
#define LINECALLSTATE_CONNECTED 0x100
#define LINECALLSTATE_DISCONNECTED 0x4000
#define LINEDISCONNECTMODE_NORMAL 1
#define LINE_EQUIPSTATECHANGE 0x100
#define LINEEQUIPSTATE_FULL 5
#define LINERADIOSUPPORT_ON 2
#define LINEDEVCAPS_FIXED_SIZE 236
#define MAX_APPS 64
#define MAX_QUEUE 16

typedef struct { uint32_t hDevice, dwMessageID; uintptr_t dwCallbackInstance, dwParam1, dwParam2, dwParam3; } LINEMESSAGE;
typedef struct { int used; long equip_seen; int count; LINEMESSAGE queue[MAX_QUEUE]; char dir[1024]; } line_app;
typedef struct { uint32_t dwTotalSize, dwNeededSize, dwUsedSize, fixed[5], dwLineNameSize, dwLineNameOffset; } LINEDEVCAPS_HEAD;

static line_app apps[MAX_APPS];                 /* line app handle - 1; a handle just shut down is not handed out
                                                   again at once, so a lineGetMessage still waiting on it fails */
static int last_app = -1;                       /* the slot handed out last: the search for a free one starts after it */
static intptr_t line_owner[MAX_APPS * 4];       /* line handle - 1 -> app handle, 0 when closed */
static long equip_seq;                          /* radio reports so far, and when the last one is due */
static double equip_set_at = -1e12;
static long equip_state_reported;
static char equip_dir[1024];                    /* the device folder of the last switch */
static const char *line_name = "Cellular Line";

static line_app *app_of(intptr_t h) { return h >= 1 && h <= MAX_APPS && apps[h - 1].used ? &apps[h - 1] : NULL; }
static int line_valid(intptr_t h) { return h >= 1 && h <= MAX_APPS * 4 && line_owner[h - 1]; }

static void enqueue(line_app *app, uint32_t device, uint32_t id, uintptr_t p1, uintptr_t p2)
{
    if (app->count == MAX_QUEUE) return;
    LINEMESSAGE m = { device, id, 0, p1, p2, 0 };
    app->queue[app->count++] = m;
}

int lineInitializeEx(intptr_t *lphLineApp, void *hInstance, void *callback, const wchar *appName,
                     uint32_t *lpdwNumDevs, uint32_t *lpdwAPIVersion, void *params)
{
    pthread_mutex_lock(&lock);
    for (int n = 1; n <= MAX_APPS; n++) {
        int i = (last_app + n) % MAX_APPS;
        if (apps[i].used) continue;
        last_app = i;
        memset(&apps[i], 0, sizeof apps[i]);
        apps[i].used = 1;
        path_of(apps[i].dir, sizeof apps[i].dir, "");
        /* A radio report still to come, or just made, reaches a line app started right after the switch. */
        apps[i].equip_seen = now_ms() - equip_set_at < 2000 && !strcmp(apps[i].dir, equip_dir) ? equip_seq - 1 : equip_seq;
        *lphLineApp = i + 1;
        *lpdwNumDevs = 1;
        pthread_mutex_unlock(&lock);
        return 0;
    }
    pthread_mutex_unlock(&lock);
    return (int)LINEERR_OPERATIONFAILED;
}

int lineShutdown(intptr_t hLineApp)
{
    pthread_mutex_lock(&lock);
    line_app *app = app_of(hLineApp);
    if (app) {
        app->used = 0;
        for (int i = 0; i < MAX_APPS * 4; i++) if (line_owner[i] == hLineApp) line_owner[i] = 0;
    }
    pthread_mutex_unlock(&lock);
    return app ? 0 : (int)LINEERR_INVALAPPHANDLE;
}

int lineGetDevCaps(intptr_t hLineApp, uint32_t dwDeviceID, uint32_t dwAPIVersion, uint32_t dwExtVersion, LINEDEVCAPS_HEAD *caps)
{
    if (!app_of(hLineApp)) return (int)LINEERR_INVALAPPHANDLE;
    if (dwDeviceID != 0) return (int)LINEERR_BADDEVICEID;
    uint32_t nameSize = (uint32_t)(strlen(line_name) + 1) * 2;
    caps->dwNeededSize = LINEDEVCAPS_FIXED_SIZE + nameSize;
    caps->dwUsedSize = caps->dwTotalSize < caps->dwNeededSize ? caps->dwTotalSize : caps->dwNeededSize;
    if (caps->dwTotalSize >= caps->dwNeededSize) {
        wchar *name = (wchar *)((char *)caps + LINEDEVCAPS_FIXED_SIZE);
        for (size_t i = 0; i <= strlen(line_name); i++) name[i] = (wchar)line_name[i];
        caps->dwLineNameOffset = LINEDEVCAPS_FIXED_SIZE;
        caps->dwLineNameSize = nameSize;
    }
    return 0;
}

int lineOpen(intptr_t hLineApp, uint32_t dwDeviceID, intptr_t *lphLine, uint32_t dwAPIVersion, uint32_t dwExtVersion,
             void *callbackInstance, uint32_t dwPrivileges, uint32_t dwMediaModes, void *callParams)
{
    int rc = (int)LINEERR_OPERATIONFAILED;
    pthread_mutex_lock(&lock);
    if (!app_of(hLineApp)) rc = (int)LINEERR_INVALAPPHANDLE;
    else if (dwDeviceID != 0) rc = (int)LINEERR_BADDEVICEID;
    else
        for (int i = 0; i < MAX_APPS * 4; i++)
            if (!line_owner[i]) { line_owner[i] = hLineApp; *lphLine = i + 1; rc = 0; break; }
    pthread_mutex_unlock(&lock);
    return rc;
}

int lineClose(intptr_t hLine)
{
    pthread_mutex_lock(&lock);
    int ok = line_valid(hLine);
    if (ok) line_owner[hLine - 1] = 0;
    pthread_mutex_unlock(&lock);
    return ok ? 0 : (int)LINEERR_INVALLINEHANDLE;
}

/* Takes the first line of calls.txt: "call" gives a new call, its media mode and connected; "hangup" disconnected. */
static void take_call_event(line_app *app)
{
    char path[1024], first[64] = "", rest[8192] = "";
    path_of(path, sizeof path, "calls.txt");
    FILE *f = fopen(path, "r");
    if (!f) return;
    if (fgets(first, sizeof first, f)) {
        size_t n = fread(rest, 1, sizeof rest - 1, f);
        rest[n] = 0;
    }
    fclose(f);
    first[strcspn(first, "\r\n")] = 0;
    if (!*first) return;
    f = fopen(path, "w");
    if (f) { fputs(rest, f); fclose(f); }
    if (!strcmp(first, "call")) {
        enqueue(app, 1, LINE_APPNEWCALL, 0, 1);
        enqueue(app, 1, LINE_CALLINFO, LINECALLINFOSTATE_MEDIAMODE, 0);
        enqueue(app, 1, LINE_CALLSTATE, LINECALLSTATE_CONNECTED, 0);
    } else if (!strcmp(first, "hangup")) {
        enqueue(app, 1, LINE_CALLSTATE, LINECALLSTATE_DISCONNECTED, LINEDISCONNECTMODE_NORMAL);
    }
    log_line("tapi: call event '%s' delivered", first);
}

int lineGetMessage(intptr_t hLineApp, LINEMESSAGE *msg, uint32_t dwTimeout)
{
    double until = now_ms() + (dwTimeout == 0xFFFFFFFFu ? 1e12 : dwTimeout);
    for (;;) {
        pthread_mutex_lock(&lock);
        line_app *app = app_of(hLineApp);
        if (!app) { pthread_mutex_unlock(&lock); return (int)LINEERR_INVALAPPHANDLE; }
        char dir[1024];
        path_of(dir, sizeof dir, "");
        /* A line app hears only the device of the folder it was started in. */
        if (strcmp(dir, app->dir)) app->count = 0;
        else if (app->equip_seen < equip_seq && now_ms() - equip_set_at >= 300 && !strcmp(dir, equip_dir)) {
            app->equip_seen = equip_seq;
            enqueue(app, 0, LINE_DEVSPECIFIC, LINE_EQUIPSTATECHANGE, (uintptr_t)equip_state_reported);
        }
        if (!app->count && !strcmp(dir, app->dir)) take_call_event(app);
        if (app->count) {
            *msg = app->queue[0];
            memmove(app->queue, app->queue + 1, --app->count * sizeof app->queue[0]);
            pthread_mutex_unlock(&lock);
            return 0;
        }
        pthread_mutex_unlock(&lock);
        if (now_ms() >= until) return (int)LINEERR_OPERATIONFAILED;
        usleep(20000);
    }
}

int lineGetEquipmentState(intptr_t hLine, uint32_t *lpdwEquipmentState, uint32_t *lpdwRadioSupport)
{
    if (!line_valid(hLine)) return (int)LINEERR_INVALLINEHANDLE;
    pthread_mutex_lock(&lock);
    *lpdwEquipmentState = (uint32_t)get_state_int("equipstate", LINEEQUIPSTATE_FULL);
    *lpdwRadioSupport = LINERADIOSUPPORT_ON;
    pthread_mutex_unlock(&lock);
    return 0;
}

int lineSetEquipmentState(intptr_t hLine, uint32_t dwEquipmentState)
{
    if (!line_valid(hLine)) return (int)LINEERR_INVALLINEHANDLE;
    usleep(500000);                     /* switching the radio takes the device a moment */
    pthread_mutex_lock(&lock);
    set_state_int("equipstate", dwEquipmentState);
    log_line("radio: equipment state set to %u (%s)", dwEquipmentState,
             dwEquipmentState == LINEEQUIPSTATE_FULL ? "on" : dwEquipmentState == 1 ? "off" : "other");
    /* The radio reports the change a moment later. */
    equip_seq++;
    equip_set_at = now_ms();
    equip_state_reported = dwEquipmentState;
    path_of(equip_dir, sizeof equip_dir, "");
    pthread_mutex_unlock(&lock);
    return 0;
}

int lineRegister(intptr_t hLine, uint32_t dwRegisterMode, const wchar *lpszOperator, uint32_t dwOperatorFormat)
{
    if (!line_valid(hLine)) return (int)LINEERR_INVALLINEHANDLE;
    pthread_mutex_lock(&lock);
    set_state_int("registermode", dwRegisterMode);
    log_line("radio: network registration, mode %u", dwRegisterMode);
    pthread_mutex_unlock(&lock);
    return 0;
}

/* ---------- SIM (cellcore Sim*) and Bluetooth (BthUtil) ---------- */

intptr_t SimInitialize(intptr_t dwFlags, void *callback, intptr_t dwParam, intptr_t *lphSim)
{
    *lphSim = 1;
    return 0;
}

intptr_t SimUnlockPhone(intptr_t hSim, const wchar *password, const wchar *newPin)
{
    char pin[64];
    utf8(password, pin, sizeof pin);
    pthread_mutex_lock(&lock);
    set_state("simpin", pin);
    log_line("sim: unlocked with PIN %s", pin);
    pthread_mutex_unlock(&lock);
    return 0;
}

intptr_t SimDeinitialize(intptr_t hSim)
{
    return 0;
}

int BthSetMode(uint32_t mode)
{
    pthread_mutex_lock(&lock);
    set_state_int("bluetooth", mode);
    log_line("bluetooth: mode %u (%s)", mode, mode == 0 ? "off" : mode == 1 ? "connectable" : "discoverable");
    pthread_mutex_unlock(&lock);
    return 0;
}

int BthGetMode(uint32_t *mode)
{
    pthread_mutex_lock(&lock);
    *mode = (uint32_t)get_state_int("bluetooth", 0);
    pthread_mutex_unlock(&lock);
    return 0;
}

/* ---------- calendar (PocketOutlook.dll) ---------- */

#define S_OK 0
#define E_INVALIDARG ((int)0x80070057)
#define E_POINTER ((int)0x80004003)
#define DISP_E_BADINDEX ((int)0x8002000B)
#define MAX_APPTS 256

typedef struct { double start, end; int busy, allday; } appt;
typedef struct { int kind; int count; appt items[]; } pom_object;   /* kind: 1 application, 2 folder, 3 items, 4 appointment */

static pom_object *pom_new(int kind, int count)
{
    pom_object *o = calloc(1, sizeof(pom_object) + (count ? count : 1) * sizeof(appt));
    o->kind = kind;
    o->count = count;
    return o;
}

static pom_object *pom_check(void *p, int kind) { return p && ((pom_object *)p)->kind == kind ? p : NULL; }

/* "M/D/YYYY H:MM:SS" with an optional AM or PM, as DateTime.ToString() writes it, to an OLE automation date. */
static int oa_date(const char *s, double *out)
{
    int mo, d, y, h, mi, se = 0;
    char ampm[3] = "";
    if (sscanf(s, "%d/%d/%d %d:%d:%d %2s", &mo, &d, &y, &h, &mi, &se, ampm) < 5) return 0;
    if (!strcasecmp(ampm, "PM") && h < 12) h += 12;
    if (!strcasecmp(ampm, "AM") && h == 12) h = 0;
    long yy = mo <= 2 ? y - 1 : y, era = (yy >= 0 ? yy : yy - 399) / 400, yoe = yy - era * 400;
    long doy = (153 * (mo + (mo > 2 ? -3 : 9)) + 2) / 5 + d - 1, doe = yoe * 365 + yoe / 4 - yoe / 100 + doy;
    long days = era * 146097 + doe - 719468;            /* days since 1970-01-01 */
    *out = days + 25569 + (h * 3600 + mi * 60 + se) / 86400.0;
    return 1;
}

int PocketOutlook_IsFailure(int hr) { return hr < 0; }

uint32_t PocketOutlook_ReleaseCOMPtr(void *p)
{
    if (p) free(p);
    return 0;
}

int Application_Create(void **app)
{
    *app = pom_new(1, 0);
    return S_OK;
}

int Application_Logon(void *app) { return pom_check(app, 1) ? S_OK : E_POINTER; }
int Application_Logoff(void *app) { return pom_check(app, 1) ? S_OK : E_POINTER; }

int Application_GetDefaultFolder(void *app, int folder, void **out)
{
    if (!pom_check(app, 1)) return E_POINTER;
    if (folder != 9) return E_INVALIDARG;                /* 9: the calendar */
    *out = pom_new(2, 0);
    return S_OK;
}

int Folder_GetItems(void *folder, void **out)
{
    char path[1024], line[1024];
    if (!pom_check(folder, 2)) return E_POINTER;
    pom_object *items = pom_new(3, MAX_APPTS);
    items->count = 0;
    path_of(path, sizeof path, "calendar.txt");
    FILE *f = fopen(path, "r");
    while (f && items->count < MAX_APPTS && fgets(line, sizeof line, f)) {
        char *start = strtok(line, "\t"), *end = strtok(NULL, "\t"), *busy = strtok(NULL, "\t"), *allday = strtok(NULL, "\t\n");
        appt *a = &items->items[items->count];
        if (start && end && busy && allday && oa_date(start, &a->start) && oa_date(end, &a->end)) {
            a->busy = atoi(busy);
            a->allday = atoi(allday);
            items->count++;
        }
    }
    if (f) fclose(f);
    *out = items;
    return S_OK;
}

int Items_GetCount(void *items, int *count)
{
    pom_object *o = pom_check(items, 3);
    if (!o) return E_POINTER;
    *count = o->count;
    return S_OK;
}

/* Evaluates the filters the programs build: [Start] or [End] >= "date", [AllDayEvent] = true/false, [BusyStatus] = n or ... */
int Items_Restrict(void *items, const wchar *restriction, void **out)
{
    char filter[2048], date[64] = "";
    pom_object *o = pom_check(items, 3);
    if (!o) return E_POINTER;
    utf8(restriction, filter, sizeof filter);
    int by_end = strstr(filter, "[End] >=") != NULL;
    if (!by_end && !strstr(filter, "[Start] >=")) return E_INVALIDARG;
    char *q = strchr(filter, '"');
    double from;
    if (!q || sscanf(q + 1, "%63[^\"]", date) != 1 || !oa_date(date, &from)) return E_INVALIDARG;
    int allday = strstr(filter, "[AllDayEvent] = false") ? 0 : strstr(filter, "[AllDayEvent] = true") ? 1 : -1;
    int busy_mask = 0;
    for (char *b = strstr(filter, "[BusyStatus] = "); b; b = strstr(b + 1, "[BusyStatus] = "))
        busy_mask |= 1 << atoi(b + 15);
    pom_object *r = pom_new(3, o->count);
    r->count = 0;
    for (int i = 0; i < o->count; i++) {
        appt *a = &o->items[i];
        /* Dates compare to the minute, seconds aside. */
        if (floor((by_end ? a->end : a->start) * 1440 + 1e-6) >= floor(from * 1440 + 1e-6) && (allday < 0 || a->allday == allday) && (!busy_mask || busy_mask & (1 << a->busy)))
            r->items[r->count++] = *a;
    }
    *out = r;
    return S_OK;
}

static int sort_by_end, sort_descending;
static int appt_compare(const void *x, const void *y)
{
    double a = sort_by_end ? ((const appt *)x)->end : ((const appt *)x)->start;
    double b = sort_by_end ? ((const appt *)y)->end : ((const appt *)y)->start;
    int order = (a > b) - (a < b);
    return sort_descending ? -order : order;
}

int Items_Sort(void *items, const wchar *property, int descending)
{
    char name[64];
    pom_object *o = pom_check(items, 3);
    if (!o) return E_POINTER;
    utf8(property, name, sizeof name);
    if (strcmp(name, "[Start]") && strcmp(name, "[End]")) return E_INVALIDARG;
    pthread_mutex_lock(&lock);
    sort_by_end = !strcmp(name, "[End]");
    sort_descending = descending;
    qsort(o->items, o->count, sizeof(appt), appt_compare);
    pthread_mutex_unlock(&lock);
    return S_OK;
}

int Items_Item(void *items, int index, void **out)
{
    pom_object *o = pom_check(items, 3);
    if (!o) return E_POINTER;
    if (index < 1 || index > o->count) return DISP_E_BADINDEX;
    pom_object *item = pom_new(4, 1);
    item->items[0] = o->items[index - 1];
    *out = item;
    return S_OK;
}

int Appointment_GetStart(void *item, double *start)
{
    pom_object *o = pom_check(item, 4);
    if (!o) return E_POINTER;
    *start = o->items[0].start;
    return S_OK;
}

int Appointment_GetEnd(void *item, double *end)
{
    pom_object *o = pom_check(item, 4);
    if (!o) return E_POINTER;
    *end = o->items[0].end;
    return S_OK;
}

/* ---------- windows on the X display (coredll FindWindow, ShowWindow, SetForegroundWindow) ---------- */

static Window find_titled(Display *d, Window w, const char *title)
{
    char *name = NULL;
    Window root, parent, *children = NULL, found = 0;
    unsigned int n = 0;
    if (XFetchName(d, w, &name) && name) {
        int match = !strcmp(name, title);
        XFree(name);
        if (match) return w;
    }
    if (XQueryTree(d, w, &root, &parent, &children, &n)) {
        for (unsigned int i = 0; i < n && !found; i++) found = find_titled(d, children[i], title);
        if (children) XFree(children);
    }
    return found;
}

intptr_t FindWindow(const wchar *lpClassName, const wchar *lpWindowName)
{
    char title[512];
    Display *d = XOpenDisplay(NULL);
    if (!d || !lpWindowName) { if (d) XCloseDisplay(d); return 0; }
    utf8(lpWindowName, title, sizeof title);
    Window w = find_titled(d, DefaultRootWindow(d), title);
    XCloseDisplay(d);
    return (intptr_t)w;
}

static void net_active_window(Display *d, Window w)
{
    XEvent e;
    memset(&e, 0, sizeof e);
    e.xclient.type = ClientMessage;
    e.xclient.window = w;
    e.xclient.message_type = XInternAtom(d, "_NET_ACTIVE_WINDOW", False);
    e.xclient.format = 32;
    e.xclient.data.l[0] = 2;
    XSendEvent(d, DefaultRootWindow(d), False, SubstructureRedirectMask | SubstructureNotifyMask, &e);
}

int ShowWindow(intptr_t hwnd, int nCmdShow)
{
    Display *d = XOpenDisplay(NULL);
    if (!d || !hwnd) { if (d) XCloseDisplay(d); return 0; }
    if (nCmdShow == 6 || nCmdShow == 2 || nCmdShow == 7)        /* SW_MINIMIZE, SW_SHOWMINIMIZED, SW_SHOWMINNOACTIVE */
        XIconifyWindow(d, (Window)hwnd, DefaultScreen(d));
    else if (nCmdShow == 0)                                      /* SW_HIDE */
        XUnmapWindow(d, (Window)hwnd);
    else
        XMapRaised(d, (Window)hwnd);
    XFlush(d);
    XCloseDisplay(d);
    log_line("window: ShowWindow(%ld, %d)", (long)hwnd, nCmdShow);
    return 1;
}

int SetForegroundWindow(intptr_t hwnd)
{
    Display *d = XOpenDisplay(NULL);
    if (!d || !hwnd) { if (d) XCloseDisplay(d); return 0; }
    XMapRaised(d, (Window)hwnd);
    net_active_window(d, (Window)hwnd);
    XFlush(d);
    XCloseDisplay(d);
    log_line("window: SetForegroundWindow(%ld)", (long)hwnd);
    return 1;
}

/* ---------- wake-ups, sounds, screen power, processes, special folders (coredll) ---------- */

typedef struct { uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds; } SYSTEMTIME;

/* One pending launch per application; a null time cancels it. */
int CeRunAppAtTime(const wchar *appName, const SYSTEMTIME *when)
{
    char app[1024], value[1200];
    utf8(appName, app, sizeof app);
    pthread_mutex_lock(&lock);
    if (when) snprintf(value, sizeof value, "%04u-%02u-%02u %02u:%02u %s", when->wYear, when->wMonth, when->wDay, when->wHour, when->wMinute, app);
    else value[0] = 0;
    char old[1200] = "";
    get_state("wakeup", old, sizeof old);
    if (strcmp(old, value)) {
        set_state("wakeup", value);
        if (when) log_line("wake-up: %s", value); else log_line("wake-up: cancelled for %s", app);
    }
    pthread_mutex_unlock(&lock);
    return 1;
}

/* A file path as the programs build it ("file:/dir\name.wav"), as a path here. */
static void local_path(const wchar *s, char *out, size_t n)
{
    char raw[1024], *p = raw;
    utf8(s, raw, sizeof raw);
    if (!strncmp(p, "file:", 5)) p += 5;
    size_t o = 0;
    for (; *p && o + 1 < n; p++) {
        char c = *p == '\\' ? '/' : *p;
        if (c == '/' && o && out[o - 1] == '/') continue;
        out[o++] = c;
    }
    out[o] = 0;
}

int PlaySound(const wchar *sound, void *hmod, int flags)
{
    char path[1024];
    if (!sound) return 0;
    local_path(sound, path, sizeof path);
    int exists = access(path, R_OK) == 0;
    pthread_mutex_lock(&lock);
    set_state("sound", path);
    log_line("sound: %s %s", exists ? "played" : "missing", path);
    pthread_mutex_unlock(&lock);
    return exists;
}

intptr_t GetDC(intptr_t hwnd) { return 1; }
int ReleaseDC(intptr_t hwnd, intptr_t hdc) { return 1; }

#define QUERYESCSUPPORT 8
#define SETPOWERMANAGEMENT 0x1803

/* Screen power: QUERYESCSUPPORT says SETPOWERMANAGEMENT is there; that takes {size, 1, power state}. */
intptr_t ExtEscape(intptr_t hdc, int escape, int cbInput, const int *input, int cbOutput, void *output)
{
    if (escape == QUERYESCSUPPORT) return input && (*input == QUERYESCSUPPORT || *input == SETPOWERMANAGEMENT);
    if (escape != SETPOWERMANAGEMENT || !input || cbInput < 12) return 0;
    pthread_mutex_lock(&lock);
    set_state("screen", input[2] == 1 ? "on" : "off");
    log_line("screen: power state %d (%s)", input[2], input[2] == 1 ? "on" : "off");
    pthread_mutex_unlock(&lock);
    return 1;
}

typedef struct { intptr_t hProcess, hThread; uint32_t dwProcessId, dwThreadId; } PROCESS_INFORMATION;

int CreateProcess(const wchar *image, const wchar *cmdLine, void *pa, void *ta, int inherit, int flags, void *env,
                  void *dir, void *si, PROCESS_INFORMATION *pi)
{
    char exe[1024], args[1024];
    utf8(image, exe, sizeof exe);
    utf8(cmdLine, args, sizeof args);
    pthread_mutex_lock(&lock);
    long id = get_state_int("lastprocess", 100) + 1;
    set_state_int("lastprocess", id);
    char value[2100];
    snprintf(value, sizeof value, "%s %s", exe, args);
    set_state("process", value);
    log_line("process %ld started: %s", id, value);
    pthread_mutex_unlock(&lock);
    if (pi) { pi->hProcess = id; pi->hThread = id + 1; pi->dwProcessId = (uint32_t)id; pi->dwThreadId = (uint32_t)id + 1; }
    return 1;
}

#define CSIDL_STARTUP 7

/* The device's folders lie under the stand-in folder ("<dir>/Windows/StartUp"); lpszPath holds MAX_PATH. */
int SHGetSpecialFolderPath(int hwnd, wchar *lpszPath, uint32_t nFolder, int fCreate)
{
    char folder[1024];
    const char *dir = getenv("CEDEVICE_DIR");
    if (nFolder != CSIDL_STARTUP) return 0;
    snprintf(folder, sizeof folder, "%s/Windows/StartUp", dir && *dir ? dir : ".");
    size_t i = 0;
    for (; folder[i] && i < 259; i++) lpszPath[i] = (wchar)(unsigned char)folder[i];
    lpszPath[i] = 0;
    return 1;
}
