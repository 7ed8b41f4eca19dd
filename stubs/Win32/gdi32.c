/*
 * Stand-in for the Windows API gdi32.dll, the part that printing reaches: a printer DC, its document
 * and pages (CreateDC, StartDoc, StartPage, EndPage, EndDoc, DeleteDC), its saved states and mapping
 * mode (SaveDC, RestoreDC, SetMapMode) and its capabilities (GetDeviceCaps). A DC prints into a page
 * bitmap at 100 dots per inch (A4, portrait or landscape as the DEVMODE handed to CreateDC says), and
 * EndPage writes each page as a PNG file named after the document's output (DOCINFO lpszOutput):
 * <output>_<page>.png.
 * Mono's HDCs are libgdiplus graphics (Graphics.FromHdc takes them), and the callers pass DCs as 32-bit
 * ints, so the handle of a DC is a copy of its page graphics in the low 2 GB of memory.
 * Built by stubs/Win32/Win32.csproj with gcc into bin/; the calling assemblies map "gdi32" to it in their
 * .dll.config (Mono's own config maps gdi32 to libgdiplus).
 */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <dlfcn.h>
#include <malloc.h>
#include <sys/mman.h>

#define MAX_DC 64
#define MAX_SAVED 32
#define DPI 100
#define A4_SHORT 827
#define A4_LONG 1169

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID_;

typedef struct
{
	void *shadow;			/* the handle: a copy of graphics in low memory */
	size_t shadowSize;
	void *bitmap;			/* libgdiplus GpBitmap of the page */
	void *graphics;			/* libgdiplus GpGraphics of the page */
	int width, height;
	int mapMode;
	int saved[MAX_SAVED];
	int savedCount;
	int page;
	int inDoc;
	char output[1024];
} PrintDC;

static PrintDC *g_dcs[MAX_DC];

static int (*pCreateBitmap)(int, int, int, int, void *, void **);
static int (*pSetResolution)(void *, float, float);
static int (*pImageGraphics)(void *, void **);
static int (*pClear)(void *, uint32_t);
static int (*pFlush)(void *, int);
static int (*pSave)(void *, const uint16_t *, const GUID_ *, const void *);
static int (*pDeleteGraphics)(void *);
static int (*pDisposeImage)(void *);

static int loadGdiplus(void)
{
	void *lib;
	if (pCreateBitmap)
		return 1;
	lib = dlopen("libgdiplus.so.0", RTLD_LAZY);
	if (!lib)
		return 0;
	pSetResolution = dlsym(lib, "GdipBitmapSetResolution");
	pImageGraphics = dlsym(lib, "GdipGetImageGraphicsContext");
	pClear = dlsym(lib, "GdipGraphicsClear");
	pFlush = dlsym(lib, "GdipFlush");
	pSave = dlsym(lib, "GdipSaveImageToFile");
	pDeleteGraphics = dlsym(lib, "GdipDeleteGraphics");
	pDisposeImage = dlsym(lib, "GdipDisposeImage");
	pCreateBitmap = dlsym(lib, "GdipCreateBitmapFromScan0");
	return pCreateBitmap && pSetResolution && pImageGraphics && pClear && pFlush && pSave && pDeleteGraphics && pDisposeImage;
}

static PrintDC *findDC(int32_t hdc)
{
	int i;
	for (i = 0; i < MAX_DC; i++)
		if (g_dcs[i] && (int32_t)(intptr_t)g_dcs[i]->shadow == hdc && hdc != 0)
			return g_dcs[i];
	return NULL;
}

/* DEVMODEA: dmOrientation (1 portrait, 2 landscape) follows 32 name bytes, four WORDs and a DWORD. */
int32_t CreateDCA(const char *driver, const char *device, const char *output, const void *devmode)
{
	PrintDC *dc;
	int i, landscape = devmode && *(const int16_t *)((const char *)devmode + 44) == 2;
	size_t size;
	if (!loadGdiplus())
		return 0;
	for (i = 0; i < MAX_DC && g_dcs[i]; i++)
		;
	if (i == MAX_DC)
		return 0;
	dc = calloc(1, sizeof(PrintDC));
	dc->width = landscape ? A4_LONG : A4_SHORT;
	dc->height = landscape ? A4_SHORT : A4_LONG;
	dc->mapMode = 1;
	if (pCreateBitmap(dc->width, dc->height, 0, 0x26200A, NULL, &dc->bitmap) != 0
		|| pSetResolution(dc->bitmap, DPI, DPI) != 0 || pImageGraphics(dc->bitmap, &dc->graphics) != 0)
	{
		free(dc);
		return 0;
	}
	size = malloc_usable_size(dc->graphics);
	dc->shadowSize = (size + 4095) & ~(size_t)4095;
	dc->shadow = mmap(NULL, dc->shadowSize, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT, -1, 0);
	if (dc->shadow == MAP_FAILED)
	{
		pDeleteGraphics(dc->graphics);
		pDisposeImage(dc->bitmap);
		free(dc);
		return 0;
	}
	memcpy(dc->shadow, dc->graphics, size);
	pClear(dc->graphics, 0xFFFFFFFF);
	g_dcs[i] = dc;
	return (int32_t)(intptr_t)dc->shadow;
}

int32_t CreateDC(const char *driver, const char *device, const char *output, const void *devmode)
{
	return CreateDCA(driver, device, output, devmode);
}

int32_t DeleteDC(int32_t hdc)
{
	int i;
	for (i = 0; i < MAX_DC; i++)
	{
		PrintDC *dc = g_dcs[i];
		if (dc && (int32_t)(intptr_t)dc->shadow == hdc && hdc != 0)
		{
			pDeleteGraphics(dc->graphics);
			pDisposeImage(dc->bitmap);
			munmap(dc->shadow, dc->shadowSize);
			free(dc);
			g_dcs[i] = NULL;
			return 1;
		}
	}
	return 0;
}

/* DOCINFOA: cbSize, lpszDocName, lpszOutput, lpszDatatype, fwType. Returns a job id > 0. */
typedef struct { int32_t cbSize; const char *docName; const char *output; const char *datatype; int32_t type; } DOCINFOA_;

int32_t StartDocA(int32_t hdc, const DOCINFOA_ *info)
{
	PrintDC *dc = findDC(hdc);
	const char *name;
	size_t n;
	if (!dc || !info || dc->inDoc)
		return 0;
	name = info->output ? info->output : (info->docName ? info->docName : "page");
	snprintf(dc->output, sizeof(dc->output), "%s", name);
	n = strlen(dc->output);
	if (n > 4 && strcmp(dc->output + n - 4, ".png") == 0)
		dc->output[n - 4] = 0;
	dc->inDoc = 1;
	dc->page = 0;
	return 1;
}

int32_t StartDoc(int32_t hdc, const DOCINFOA_ *info)
{
	return StartDocA(hdc, info);
}

int32_t EndDoc(int32_t hdc)
{
	PrintDC *dc = findDC(hdc);
	if (!dc || !dc->inDoc)
		return 0;
	dc->inDoc = 0;
	return 1;
}

int32_t StartPage(int32_t hdc)
{
	PrintDC *dc = findDC(hdc);
	if (!dc || !dc->inDoc)
		return 0;
	dc->page++;
	dc->savedCount = 0;
	return pClear(dc->graphics, 0xFFFFFFFF) == 0 ? 1 : 0;
}

int32_t EndPage(int32_t hdc)
{
	static const GUID_ png = { 0x557cf406, 0x1a04, 0x11d3, { 0x9a, 0x73, 0x00, 0x00, 0xf8, 0x1e, 0xf3, 0x2e } };
	PrintDC *dc = findDC(hdc);
	char file[1100];
	uint16_t wfile[1100];
	size_t i;
	if (!dc || !dc->inDoc || dc->page == 0)
		return 0;
	snprintf(file, sizeof(file), "%s_%d.png", dc->output, dc->page);
	for (i = 0; file[i] && i < sizeof(wfile) / 2 - 1; i++)
		wfile[i] = (unsigned char)file[i];
	wfile[i] = 0;
	pFlush(dc->graphics, 1);
	return pSave(dc->bitmap, wfile, &png, NULL) == 0 ? 1 : -1;
}

int32_t SaveDC(int32_t hdc)
{
	PrintDC *dc = findDC(hdc);
	if (!dc || dc->savedCount == MAX_SAVED)
		return 0;
	dc->saved[dc->savedCount++] = dc->mapMode;
	return dc->savedCount;
}

/* A positive level restores that saved state, a negative one counts back from the latest. */
int32_t RestoreDC(int32_t hdc, int32_t level)
{
	PrintDC *dc = findDC(hdc);
	if (!dc)
		return 0;
	if (level < 0)
		level = dc->savedCount + 1 + level;
	if (level < 1 || level > dc->savedCount)
		return 0;
	dc->mapMode = dc->saved[level - 1];
	dc->savedCount = level - 1;
	return 1;
}

/* Mapping modes MM_TEXT (1) to MM_ANISOTROPIC (8); returns the previous mode, 0 on failure. */
int32_t SetMapMode(int32_t hdc, int32_t mode)
{
	PrintDC *dc = findDC(hdc);
	int32_t previous;
	if (!dc || mode < 1 || mode > 8)
		return 0;
	previous = dc->mapMode;
	dc->mapMode = mode;
	return previous;
}

int32_t GetDeviceCaps(int32_t hdc, int32_t index)
{
	PrintDC *dc = findDC(hdc);
	if (!dc)
		return 0;
	switch (index)
	{
		case 4: return dc->width * 254 / (DPI * 10);	/* HORZSIZE, mm */
		case 6: return dc->height * 254 / (DPI * 10);	/* VERTSIZE, mm */
		case 8: case 110: return dc->width;				/* HORZRES, PHYSICALWIDTH */
		case 10: case 111: return dc->height;			/* VERTRES, PHYSICALHEIGHT */
		case 88: case 90: return DPI;					/* LOGPIXELSX, LOGPIXELSY */
		default: return 0;								/* PHYSICALOFFSETX/Y and the rest */
	}
}
