/*
 * Stand-in for the Windows API user32.dll: the entry points the parts' P/Invokes reach under Mono.
 * Window calls are handed to Mono's own window system (System.Windows.Forms' internal XplatUI) through
 * Mono's embedding API, which the mono executable exports; everything else is kept here, plainly.
 * Built by stubs/Win32/Win32.csproj with gcc into bin/ as libuser32.so (and the other names Mono looks for).
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <pthread.h>
#include <mono/jit/jit.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/class.h>
#include <mono/metadata/object.h>

/* Exported by the mono executable, not declared in its public headers. */
extern void *mono_threads_enter_gc_unsafe_region(void **stackdata);
extern void mono_threads_exit_gc_unsafe_region(void *cookie, void **stackdata);

typedef struct { int32_t left, top, right, bottom; } RECT;

static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;

/* ---- XplatUI access ------------------------------------------------------------------------- */

static MonoClass *XplatUI(void)
{
	static MonoClass *klass;
	if (!klass) {
		MonoAssemblyName *name = mono_assembly_name_new("System.Windows.Forms");
		MonoAssembly *assembly = mono_assembly_loaded(name);
		mono_assembly_name_free(name);
		if (assembly)
			klass = mono_class_from_name(mono_assembly_get_image(assembly), "System.Windows.Forms", "XplatUI");
	}
	return klass;
}

/* Calls the static XplatUI method name(args) and returns its boxed result (NULL on void or failure). */
static MonoObject *CallXplatUI(const char *name, int count, void **args, int *ok)
{
	void *stackdata;
	void *cookie = mono_threads_enter_gc_unsafe_region(&stackdata);
	MonoObject *exc = NULL, *result = NULL;
	MonoClass *klass = XplatUI();
	MonoMethod *method = klass ? mono_class_get_method_from_name(klass, name, count) : NULL;
	if (method)
		result = mono_runtime_invoke(method, NULL, args, &exc);
	*ok = method != NULL && exc == NULL;
	mono_threads_exit_gc_unsafe_region(cookie, &stackdata);
	return result;
}

/* ---- messages ------------------------------------------------------------------------------- */

#define MAX_MESSAGES 256
static char *s_messages[MAX_MESSAGES];
static int s_messageCount;

/* Registered messages take ids 0xC000..0xFFFF; the same string gives the same id. */
int32_t RegisterWindowMessage(const char *name)
{
	int32_t id = 0;
	if (!name)
		return 0;
	pthread_mutex_lock(&s_lock);
	for (int i = 0; i < s_messageCount && !id; i++)
		if (strcasecmp(s_messages[i], name) == 0)
			id = 0xC000 + i;
	if (!id && s_messageCount < MAX_MESSAGES) {
		s_messages[s_messageCount] = strdup(name);
		id = 0xC000 + s_messageCount++;
	}
	pthread_mutex_unlock(&s_lock);
	return id;
}
int32_t RegisterWindowMessageA(const char *name) { return RegisterWindowMessage(name); }

/* Queues the message for the window's thread, which hands it to the window's WndProc. */
int32_t PostMessage(intptr_t hWnd, int32_t msg, intptr_t wParam, intptr_t lParam)
{
	int ok;
	void *args[] = { &hWnd, &msg, &wParam, &lParam };
	MonoObject *result = CallXplatUI("PostMessage", 4, args, &ok);
	return ok && result && *(uint8_t *)mono_object_unbox(result) ? 1 : 0;
}
int32_t PostMessageA(intptr_t hWnd, int32_t msg, intptr_t wParam, intptr_t lParam) { return PostMessage(hWnd, msg, wParam, lParam); }
int32_t PostMessageW(intptr_t hWnd, int32_t msg, intptr_t wParam, intptr_t lParam) { return PostMessage(hWnd, msg, wParam, lParam); }

/* Hands the message to the window's WndProc and returns its result. */
intptr_t SendMessage(intptr_t hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
	int ok;
	void *args[] = { &hWnd, &msg, &wParam, &lParam };
	MonoObject *result = CallXplatUI("SendMessage", 4, args, &ok);
	return ok && result ? *(intptr_t *)mono_object_unbox(result) : 0;
}
intptr_t SendMessageW(intptr_t hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam) { return SendMessage(hWnd, msg, wParam, lParam); }

/* ---- windows -------------------------------------------------------------------------------- */

#define HWND_TOPMOST ((intptr_t)-1)
#define HWND_NOTOPMOST ((intptr_t)-2)
#define SWP_NOSIZE 0x0001
#define SWP_NOMOVE 0x0002

int32_t GetClientRect(intptr_t hWnd, RECT *rect)
{
	int ok;
	uint8_t topLevel = 0;
	int32_t x, y, width, height, clientWidth, clientHeight;
	void *args[] = { &hWnd, &topLevel, &x, &y, &width, &height, &clientWidth, &clientHeight };
	CallXplatUI("GetWindowPos", 8, args, &ok);
	if (!ok || !rect)
		return 0;
	rect->left = rect->top = 0;
	rect->right = clientWidth;
	rect->bottom = clientHeight;
	return 1;
}

int32_t SetWindowPos(intptr_t hWnd, intptr_t hWndInsertAfter, int32_t X, int32_t Y, int32_t cx, int32_t cy, uint32_t uFlags)
{
	int ok = 1;
	if ((uFlags & (SWP_NOSIZE | SWP_NOMOVE)) != (SWP_NOSIZE | SWP_NOMOVE)) {
		uint8_t topLevel = 0;
		int32_t x, y, width, height, clientWidth, clientHeight;
		void *get[] = { &hWnd, &topLevel, &x, &y, &width, &height, &clientWidth, &clientHeight };
		CallXplatUI("GetWindowPos", 8, get, &ok);
		if (!(uFlags & SWP_NOMOVE)) { x = X; y = Y; }
		if (!(uFlags & SWP_NOSIZE)) { width = cx; height = cy; }
		void *set[] = { &hWnd, &x, &y, &width, &height };
		if (ok)
			CallXplatUI("SetWindowPos", 5, set, &ok);
	}
	if (ok && (hWndInsertAfter == HWND_TOPMOST || hWndInsertAfter == HWND_NOTOPMOST)) {
		uint8_t topMost = hWndInsertAfter == HWND_TOPMOST;
		void *args[] = { &hWnd, &topMost };
		CallXplatUI("SetTopmost", 2, args, &ok);
	}
	return ok;
}

intptr_t GetParent(intptr_t hWnd)
{
	int ok;
	uint8_t withOwner = 1;
	void *args[] = { &hWnd, &withOwner };
	MonoObject *result = CallXplatUI("GetParent", 2, args, &ok);
	return ok && result ? *(intptr_t *)mono_object_unbox(result) : 0;
}

/* Returns the window that had the focus before. */
intptr_t SetFocus(intptr_t hWnd)
{
	int ok;
	MonoObject *previous = CallXplatUI("GetFocus", 0, NULL, &ok);
	intptr_t hPrevious = ok && previous ? *(intptr_t *)mono_object_unbox(previous) : 0;
	void *args[] = { &hWnd };
	CallXplatUI("SetFocus", 1, args, &ok);
	return ok ? hPrevious : 0;
}

/* Window longs (styles and so on) are kept per window and index; Set returns the previous value. */
#define MAX_LONGS 256
static struct { intptr_t hWnd; int32_t index; uint32_t value; } s_longs[MAX_LONGS];
static int s_longCount;

uint32_t GetWindowLong(intptr_t hWnd, int32_t nIndex)
{
	uint32_t value = 0;
	pthread_mutex_lock(&s_lock);
	for (int i = 0; i < s_longCount; i++)
		if (s_longs[i].hWnd == hWnd && s_longs[i].index == nIndex)
			value = s_longs[i].value;
	pthread_mutex_unlock(&s_lock);
	return value;
}

uint32_t SetWindowLong(intptr_t hWnd, int32_t nIndex, uint32_t dwNewLong)
{
	uint32_t previous = 0;
	int i;
	pthread_mutex_lock(&s_lock);
	for (i = 0; i < s_longCount; i++)
		if (s_longs[i].hWnd == hWnd && s_longs[i].index == nIndex)
			break;
	if (i < s_longCount)
		previous = s_longs[i].value;
	else if (s_longCount < MAX_LONGS)
		s_longs[s_longCount++] = (typeof(s_longs[0])){ hWnd, nIndex, 0 };
	if (i < MAX_LONGS)
		s_longs[i].value = dwNewLong;
	pthread_mutex_unlock(&s_lock);
	return previous;
}

/* ---- system metrics and parameters ---------------------------------------------------------- */

/* The metrics of a plain 96 dpi desktop; unknown indexes give 0, as on Windows. */
int32_t GetSystemMetrics(int32_t nIndex)
{
	switch (nIndex) {
	case 0: return 1024;   /* SM_CXSCREEN */
	case 1: return 768;    /* SM_CYSCREEN */
	case 2: case 3: return 17; /* SM_CXVSCROLL, SM_CYHSCROLL */
	case 4: return 22;     /* SM_CYCAPTION */
	case 5: case 6: return 1;  /* SM_CXBORDER, SM_CYBORDER */
	case 7: case 8: return 3;  /* SM_CXDLGFRAME, SM_CYDLGFRAME */
	case 15: return 19;    /* SM_CYMENU */
	case 20: case 21: return 17; /* SM_CYVSCROLL, SM_CXHSCROLL */
	case 32: case 33: return 4;  /* SM_CXFRAME, SM_CYFRAME */
	case 45: case 46: return 2;  /* SM_CXEDGE, SM_CYEDGE */
	default: return 0;
	}
}

/*
 * SystemParametersInfo(SPI_GETNONCLIENTMETRICS): the callers' NONCLIENTMETRICS holds ANSI LOGFONTs:
 * the ints and bytes of a LOGFONT, then the face name (32 bytes).
 */
#define SPI_GETNONCLIENTMETRICS 0x0029
typedef struct {
	int32_t lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight;
	uint8_t lfItalic, lfUnderline, lfStrikeOut, lfCharSet, lfOutPrecision, lfClipPrecision, lfQuality, lfPitchAndFamily;
	char lfFaceName[32];
} LOGFONTA;
typedef struct {
	int32_t cbSize, iBorderWidth, iScrollWidth, iScrollHeight, iCaptionWidth, iCaptionHeight;
	LOGFONTA lfCaptionFont;
	int32_t iSmCaptionWidth, iSmCaptionHeight;
	LOGFONTA lfSmCaptionFont;
	int32_t iMenuWidth, iMenuHeight;
	LOGFONTA lfMenuFont, lfStatusFont, lfMessageFont;
} NONCLIENTMETRICSA;

static void PlainFont(LOGFONTA *font, int32_t weight)
{
	memset(font, 0, sizeof(*font));
	strcpy(font->lfFaceName, "DejaVu Sans");
	font->lfHeight = -12;
	font->lfWeight = weight;
}

int32_t SystemParametersInfo(int32_t uiAction, int32_t uiParam, void *pvParam, int32_t fWinIni)
{
	NONCLIENTMETRICSA *ncm = pvParam;
	if (uiAction != SPI_GETNONCLIENTMETRICS || !ncm || uiParam < (int32_t)sizeof(*ncm))
		return 0;
	ncm->iBorderWidth = GetSystemMetrics(5);
	ncm->iScrollWidth = GetSystemMetrics(2);
	ncm->iScrollHeight = GetSystemMetrics(3);
	ncm->iCaptionWidth = ncm->iCaptionHeight = GetSystemMetrics(4);
	ncm->iSmCaptionWidth = ncm->iSmCaptionHeight = 17;
	ncm->iMenuWidth = ncm->iMenuHeight = GetSystemMetrics(15);
	PlainFont(&ncm->lfCaptionFont, 700);
	PlainFont(&ncm->lfSmCaptionFont, 700);
	PlainFont(&ncm->lfMenuFont, 400);
	PlainFont(&ncm->lfStatusFont, 400);
	PlainFont(&ncm->lfMessageFont, 400);
	return 1;
}
int32_t SystemParametersInfoA(int32_t uiAction, int32_t uiParam, void *pvParam, int32_t fWinIni) { return SystemParametersInfo(uiAction, uiParam, pvParam, fWinIni); }
