/* Stand-in for the Windows libraries user32, shdocvw, iphlpapi and uxtheme under Mono:
   neutral results (no window, empty rectangle, nothing sent, no theme) and one network adapter. */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int32_t left, top, right, bottom; } RECT;

int SetForegroundWindow(void *hwnd) { return 0; }
void *GetForegroundWindow(void) { return 0; }
intptr_t SendMessage(void *hwnd, uint32_t msg, intptr_t wp, intptr_t lp) { return 0; }
void *FindWindow(const char *cls, const char *name) { return 0; }
int GetWindowRect(void *hwnd, RECT *r) { memset(r, 0, sizeof *r); return 0; }
int EnumChildWindows(void *hwnd, void *proc, void *lp) { return 0; }
int DrawAnimatedRects(void *hwnd, int id, RECT *from, RECT *to) { return 0; }
int GetClassName(void *hwnd, char *buf, int max) { return 0; }
uint32_t SendInput(uint32_t n, void *inputs, int size) { return 0; }
int ShowWindow(void *hwnd, int cmd) { return 0; }
int DoOrganizeFavDlg(void *hwnd, const char *root) { return 0; }
int IsThemeActive(void) { return 0; }
void *OpenThemeData(void *hwnd, const char *cls) { return 0; }
void CloseThemeData(void *theme) { }
void DrawThemeBackground(void *theme, void *hdc, int part, int state, RECT *r, RECT *clip) { }

/* The leading fields of Windows' IP_ADAPTER_ADDRESSES. */
typedef struct Adapter {
	uint32_t Length, IfIndex;
	struct Adapter *Next;
	char *AdapterName;
	void *FirstUnicastAddress, *FirstAnycastAddress, *FirstMulticastAddress, *FirstDnsServerAddress;
	uint16_t *DnsSuffix, *Description, *FriendlyName;
	uint8_t PhysicalAddress[8];
	uint32_t PhysicalAddressLength, Flags, Mtu, IfType, OperStatus, Ipv6IfIndex, ZoneIndices[16];
	void *FirstPrefix;
} Adapter;

/* Room for the whole Windows entry, zeroed past the fields above, then the name strings. */
typedef struct { Adapter a; char rest[448 - sizeof(Adapter)]; char name[32]; uint16_t wname[32]; } Entry;

static int first_mac(char *name, uint8_t *mac)
{
	struct dirent **list;
	int n = scandir("/sys/class/net", &list, 0, alphasort), found = 0;
	for (int i = 0; i < n; i++) {
		char path[300];
		unsigned m[6];
		FILE *f;
		snprintf(path, sizeof path, "/sys/class/net/%s/address", list[i]->d_name);
		if (!found && strcmp(list[i]->d_name, "lo") && (f = fopen(path, "r"))) {
			if (fscanf(f, "%x:%x:%x:%x:%x:%x", &m[0], &m[1], &m[2], &m[3], &m[4], &m[5]) == 6
			    && (m[0] | m[1] | m[2] | m[3] | m[4] | m[5])) {
				for (int j = 0; j < 6; j++) mac[j] = m[j];
				snprintf(name, 32, "%.31s", list[i]->d_name);
				found = 1;
			}
			fclose(f);
		}
		free(list[i]);
	}
	if (n > 0) free(list);
	return found;
}

uint32_t GetAdaptersAddresses(uint32_t family, uint32_t flags, void *reserved, Entry *e, uint32_t *size)
{
	if (*size < sizeof(Entry)) {
		*size = sizeof(Entry);
		return 111; /* ERROR_BUFFER_OVERFLOW */
	}
	memset(e, 0, sizeof *e);
	if (!first_mac(e->name, e->a.PhysicalAddress))
		return 232; /* ERROR_NO_DATA */
	for (int i = 0; e->name[i]; i++) e->wname[i] = (uint8_t)e->name[i];
	e->a.Length = sizeof(Adapter);
	e->a.IfIndex = 1;
	e->a.AdapterName = e->name;
	e->a.DnsSuffix = e->wname + strlen(e->name);
	e->a.Description = e->a.FriendlyName = e->wname;
	e->a.PhysicalAddressLength = 6;
	e->a.Mtu = 1500;
	e->a.IfType = 6;
	e->a.OperStatus = 1;
	return 0;
}
