/*
 * Stand-in for the ScanTesterX ActiveX control, which needs Windows COM. It is a plain native
 * COM object with the control's one connection point, for the IScanTesterXEvents interface, so
 * that the interop assembly's event provider runs unchanged under Mono. It raises no event of
 * its own: ScanTesterX.cs reads the advised sinks and raises the events on them.
 */
#include <stddef.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef uint32_t ULONG;
typedef struct { uint32_t data1; uint16_t data2, data3; uint8_t data4[8]; } GUID;

#define S_OK ((HRESULT)0)
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define CONNECT_E_NOCONNECTION ((HRESULT)0x80040200)

static const GUID IID_IUnknown =
	{ 0x00000000, 0x0000, 0x0000, { 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46 } };
static const GUID IID_IConnectionPointContainer =
	{ 0xB196B284, 0xBAB4, 0x101A, { 0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07 } };
static const GUID IID_IConnectionPoint =
	{ 0xB196B286, 0xBAB4, 0x101A, { 0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07 } };
static const GUID IID_IScanTesterXEvents =
	{ 0x638CCFD9, 0x228B, 0x4532, { 0xAD, 0x45, 0xB2, 0x56, 0x29, 0x5B, 0x3D, 0x02 } };

typedef struct Unknown Unknown;
typedef struct {
	HRESULT (*QueryInterface)(Unknown *self, const GUID *iid, void **object);
	ULONG (*AddRef)(Unknown *self);
	ULONG (*Release)(Unknown *self);
} UnknownVtbl;
struct Unknown { const UnknownVtbl *vtbl; };

/* The members of the two interfaces that nobody here calls share one shape and one answer. */
typedef HRESULT (*Unused)(void *self, void *out);

typedef struct {
	HRESULT (*QueryInterface)(void *self, const GUID *iid, void **object);
	ULONG (*AddRef)(void *self);
	ULONG (*Release)(void *self);
	Unused EnumConnectionPoints;
	HRESULT (*FindConnectionPoint)(void *self, const GUID *iid, void **point);
} ContainerVtbl;

typedef struct {
	HRESULT (*QueryInterface)(void *self, const GUID *iid, void **object);
	ULONG (*AddRef)(void *self);
	ULONG (*Release)(void *self);
	Unused GetConnectionInterface;
	Unused GetConnectionPointContainer;
	HRESULT (*Advise)(void *self, Unknown *sink, uint32_t *cookie);
	HRESULT (*Unadvise)(void *self, uint32_t cookie);
	Unused EnumConnections;
} PointVtbl;

typedef struct { uint32_t cookie; Unknown *sink; } Connection;

/* The control is its IUnknown and IConnectionPointContainer; its connection point lives in it
 * and counts its references with it. */
typedef struct {
	const ContainerVtbl *container;
	const PointVtbl *point;
	ULONG references;
	uint32_t lastCookie;
	int count;
	Connection *connections;
} Control;

#define CONTROL_OF_POINT(self) ((Control *)((char *)(self) - offsetof(Control, point)))

static int same_guid(const GUID *a, const GUID *b) { return memcmp(a, b, sizeof(GUID)) == 0; }

static HRESULT not_implemented(void *self, void *out) { (void)self; (void)out; return E_NOTIMPL; }

static ULONG control_add_ref(void *self) { return ++((Control *)self)->references; }

static ULONG control_release(void *self)
{
	Control *control = self;
	if (--control->references != 0)
		return control->references;
	for (int i = 0; i < control->count; i++)
		control->connections[i].sink->vtbl->Release(control->connections[i].sink);
	free(control->connections);
	free(control);
	return 0;
}

static HRESULT control_query_interface(void *self, const GUID *iid, void **object)
{
	if (!same_guid(iid, &IID_IUnknown) && !same_guid(iid, &IID_IConnectionPointContainer)) {
		*object = NULL;
		return E_NOINTERFACE;
	}
	control_add_ref(self);
	*object = self;
	return S_OK;
}

static HRESULT control_find_connection_point(void *self, const GUID *iid, void **point)
{
	Control *control = self;
	if (!same_guid(iid, &IID_IScanTesterXEvents)) {
		*point = NULL;
		return CONNECT_E_NOCONNECTION;
	}
	control_add_ref(control);
	*point = &control->point;
	return S_OK;
}

static ULONG point_add_ref(void *self) { return control_add_ref(CONTROL_OF_POINT(self)); }

static ULONG point_release(void *self) { return control_release(CONTROL_OF_POINT(self)); }

static HRESULT point_query_interface(void *self, const GUID *iid, void **object)
{
	if (!same_guid(iid, &IID_IUnknown) && !same_guid(iid, &IID_IConnectionPoint)) {
		*object = NULL;
		return E_NOINTERFACE;
	}
	point_add_ref(self);
	*object = self;
	return S_OK;
}

static HRESULT point_advise(void *self, Unknown *sink, uint32_t *cookie)
{
	Control *control = CONTROL_OF_POINT(self);
	Connection *connections = realloc(control->connections, (control->count + 1) * sizeof(Connection));
	if (connections == NULL)
		return E_OUTOFMEMORY;
	sink->vtbl->AddRef(sink);
	control->connections = connections;
	connections[control->count].cookie = *cookie = ++control->lastCookie;
	connections[control->count].sink = sink;
	control->count++;
	return S_OK;
}

static HRESULT point_unadvise(void *self, uint32_t cookie)
{
	Control *control = CONTROL_OF_POINT(self);
	for (int i = 0; i < control->count; i++) {
		if (control->connections[i].cookie == cookie) {
			Unknown *sink = control->connections[i].sink;
			control->count--;
			memmove(&control->connections[i], &control->connections[i + 1], (control->count - i) * sizeof(Connection));
			sink->vtbl->Release(sink);
			return S_OK;
		}
	}
	return CONNECT_E_NOCONNECTION;
}

static const ContainerVtbl containerVtbl = {
	control_query_interface, control_add_ref, control_release, not_implemented, control_find_connection_point
};

static const PointVtbl pointVtbl = {
	point_query_interface, point_add_ref, point_release, not_implemented, not_implemented,
	point_advise, point_unadvise, not_implemented
};

/* Makes a control, handed out with one reference. */
Unknown *scantesterx_create(void)
{
	Control *control = calloc(1, sizeof(Control));
	if (control == NULL)
		return NULL;
	control->container = &containerVtbl;
	control->point = &pointVtbl;
	control->references = 1;
	return (Unknown *)control;
}

/* Copies up to max of the sinks advised now into sinks, in the order of their Advise, and
 * returns how many are advised. */
int scantesterx_sinks(Unknown *unknown, Unknown **sinks, int max)
{
	Control *control = (Control *)unknown;
	for (int i = 0; i < control->count && i < max; i++)
		sinks[i] = control->connections[i].sink;
	return control->count;
}
