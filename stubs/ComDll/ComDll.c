/*
 * Stand-in for the maker's native ComDll.dll (not available here), built as libComDll.so.
 * It reads and writes the FMT V4 and SP1 layouts that BaseV5 reads and writes, fills the
 * structs as the C# declarations marshal them, and keeps text as Shift_JIS (CP932) in files
 * while Mono passes UTF-8. Only the entry points that the programs call are here.
 * FmtCreate_DLL is the protector (dongle) check: it always answers -2 (no protector).
 */
#include <errno.h>
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef unsigned char uchar;
typedef unsigned short ushort;
typedef unsigned int uint;

/* FMT header (FMTHDRD); the file holds one more reserved byte */
#define FMTHDR_FIELDS(X) \
	X(char, ver, 9) X(char, name, 32) X(int, date, 2) X(short, rec_cnt, 1) X(ushort, rec_len, 1) \
	X(uchar, pg_cnt, 1) X(short, data_len, 1) X(uchar, max_col, 1) X(uchar, max_line, 1) \
	X(short, comment_id, 1) X(short, macro, 15) X(char, name_id, 10) X(uchar, max_line_view, 1) \
	X(short, str_cnt, 1) X(int, str_sz, 1) X(short, frec_id, 1) X(short, test_img_id, 1) \
	X(short, img_whldsp_id, 1) X(ushort, status_pos_id, 1) X(short, img_nmldsp_id, 1) \
	X(char, dummy_1, 1) X(short, macro_ext, 15) X(short, attr_str_id, 1) X(short, attr_value_id, 1) \
	X(int, dummy2, 53)

/* field record (FRECD); alloc_size and save_data_size are not in the file */
#define FREC_FIELDS(X) \
	X(short, id, 1) X(uchar, page, 1) X(uchar, line, 1) X(uchar, column, 1) X(char, name, 20) \
	X(uchar, attr, 5) X(short, len, 1) X(uchar, sign, 1) X(uchar, point, 1) X(uchar, veri, 1) \
	X(short, seq, 1) X(uchar, pad, 1) X(short, regular_exp_id, 1) X(uchar, dkind, 1) X(uchar, tab, 1) \
	X(uchar, jmp, 1) X(uchar, bound, 1) X(uchar, dup, 1) X(uchar, modulo, 1) X(short, modulo_id, 1) \
	X(uchar, range_check, 1) X(short, range_id, 1) X(uchar, keisan_mode, 1) X(short, keisan_id, 1) \
	X(short, value_id, 1) X(short, macro_id, 20) X(ushort, img_x, 1) X(ushort, img_y, 1) \
	X(uchar, db_type, 1) X(uchar, db_ID, 1) X(uchar, db_fld, 1) X(char, multi_max, 1) \
	X(uchar, img_rate, 1) X(uchar, img_angle, 1) X(ushort, img_point_y1, 1) X(ushort, img_point_x1, 1) \
	X(char, usr_clr_id, 1) X(char, dummy3, 1) X(short, rel_img_rate, 1) X(short, img_dsp_id, 1) \
	X(uint, dummy5, 2) X(ushort, pixel_X, 1) X(ushort, pixel_Y, 1) X(ushort, img_point_y2, 1) \
	X(ushort, img_point_x2, 1) X(short, temp_value, 1) X(short, input_seq, 1) X(short, pallet_no, 1) \
	X(short, sub_seq, 1) X(short, partID, 1) X(short, srcRecID, 1)

/* SP1 header (Sp1HdrV4's field order, Form1.SP1HDRD) */
#define SP1HDR_FIELDS(X) \
	X(char, sp_id, 11) X(char, sp_ver, 6) X(uchar, type, 1) X(uchar, itype, 1) X(int, date, 3) \
	X(char, name_enter, 21) X(char, name_veri, 21) X(char, comment, 31) X(int, veri_count, 1) \
	X(int, veri_point, 1) X(short, veri_item_no, 1) X(int, veri_item_dp, 1) X(int, dcount, 1) \
	X(int, fcount, 1) X(int, index_size, 1) X(int, access_term, 3) X(int, fmt_kubun_sitei, 1) \
	X(uchar, xflag, 1) X(int, rec_seq, 1) X(short, pgm_id, 1) X(uchar, pgm_cnt, 1) \
	X(uchar, cur_pgm_seq, 1) X(short, macro, 32) X(short, str_cnt, 1) X(int, str_sz, 1) \
	X(int, str_seq, 1) X(short, str_id, 1) X(short, elast_img_no, 1) X(short, image_st, 1) \
	X(short, image_ed, 1) X(short, image_path_id, 1) X(uchar, font_sz, 1) X(uchar, img_postyp, 1) \
	X(uint, tictime, 2) X(int, ent_rec_max, 1) X(uchar, disp_line, 1) X(uchar, disp_col, 1) \
	X(short, vlast_img_no, 1) X(uchar, img_hand_chg, 1) X(short, image_chg_cnt, 1) \
	X(uchar, use_evsiz_flg, 1) X(short, memo_id, 1) X(uchar, conv_check, 1) X(uchar, e_toukei_idx, 1) \
	X(uchar, v_toukei_idx, 1) X(short, e_toukei_id, 10) X(short, v_toukei_id, 10) X(uchar, reVerify, 1) \
	X(short, skipmemo_id, 1) X(short, ocr_find_char_id, 1) X(int, RequiredNumberOfImage, 1) \
	X(short, sagyo_fname_id, 1) X(uchar, line_color_r, 1) X(uchar, line_color_g, 1) \
	X(uchar, line_color_b, 1) X(uchar, line_color_a, 1) X(uchar, line_size, 1) X(uchar, line_type, 1) \
	X(short, compare_info_id, 1) X(uchar, number_of_compare, 1) X(uchar, jisx_type, 1) \
	X(uchar, compare_status, 1) X(uchar, dummy_b, 1) X(short, not_use_dummy_1, 1) \
	X(short, not_use_dummy_2, 1) X(short, hdr_attr_str_id, 1) X(short, hdr_attr_value_id, 1) \
	X(short, dummy, 70)

#define DECL(t, n, c) t n[c];
#define COPY(t, n, c) memcpy(&(d)->n, &(s)->n, sizeof(t) * (c));

#pragma pack(push, 1)
typedef struct { FMTHDR_FIELDS(DECL) uchar tail; } FHDR_FILE;
typedef struct { FREC_FIELDS(DECL) } FREC_FILE;
typedef struct { SP1HDR_FIELDS(DECL) } SP1HDR_FILE;
typedef struct { short id; uchar key1, key2; int fmt_seq, dup_no; short data_size, item_count, data_count; int fmt_size; short name_id; } FMTIDX_FILE;
#pragma pack(pop)

typedef struct { FMTHDR_FIELDS(DECL) } FMTHDRD;
typedef struct { FREC_FIELDS(DECL) ushort alloc_size, save_data_size; } FRECD;
typedef struct { SP1HDR_FIELDS(DECL) } SP1HDRD;

_Static_assert(sizeof(FHDR_FILE) == 365, "FMT header");
_Static_assert(sizeof(FREC_FILE) == 144, "FMT field");
_Static_assert(sizeof(SP1HDR_FILE) == 477, "SP1 header");
_Static_assert(sizeof(FMTIDX_FILE) == 24, "SP1 format index");

typedef struct {
	uchar FType, Page_No, FPos_X, FPos_Y;
	int FLen;
	char sFName[20];
	int Hiki_Jun;
	char sShoki[256];
	int img_x, img_y, img_point_y1, img_point_x1, img_point_y2, img_point_x2, img_rate, img_angle, InputSeq;
	char *sEvent[20];
	uchar attr_1, attr_2, attr_3, attr_4, sign, point, veri, pad, dkind, tab, jmp, bound, dup, modulo;
	char modulo_str[256];
	uchar range_check;
	char range_str[256];
	uchar keisan_mode;
	char keisan_str[256];
	uchar db_ID, db_fld;
	short pallet_no, sub_seq, partID, srcRecID;
	char regular_exp_str[256];
} FREC_ADD_EX;

typedef struct {
	char *sEvent[15];
	char *sEvent_ext[15];
	int MaxColum, maxRow, sub_format_flag;
	char *name, *commnet, *attrnums, *attrstrs;
} FMT_ADD;

typedef struct { short id, kind; int sz; char *str; } FSTR;	/* str: Shift_JIS, sz bytes */
typedef struct { FSTR *v; int n; } FSTRS;

typedef struct {
	FHDR_FILE hdr;
	FREC_FILE *recs;
	int nrec;
	FSTRS strs;
} FMT;

typedef struct {
	SP1HDR_FILE hdr;
	FSTRS strs;
	int fmt[256];	/* handles of the embedded formats */
} SP1;

#define MAXOBJ 4096
static void *objs[MAXOBJ];
static char kinds[MAXOBJ];	/* 'F' format, 'S' sp1 */

static int new_handle(void *p, char kind)
{
	for (int i = 1; i < MAXOBJ; i++) {
		if (!objs[i]) { objs[i] = p; kinds[i] = kind; return i; }
	}
	return -1;
}

static void *get_obj(void *h, char kind)
{
	intptr_t i = (intptr_t)h;
	if (i <= 0 || i >= MAXOBJ || kinds[i] != kind) return NULL;
	return objs[i];
}

/* text conversion; out always ends with a NUL within outsz, cut at a whole character */
static void conv(const char *to, const char *from, const char *in, size_t inlen, char *out, size_t outsz)
{
	if (outsz == 0) return;
	iconv_t cd = iconv_open(to, from);
	char *ip = (char *)in, *op = out;
	size_t il = inlen, ol = outsz - 1;
	if (cd == (iconv_t)-1) {
		size_t n = inlen < ol ? inlen : ol;
		memcpy(out, in, n); out[n] = 0; return;
	}
	while (il > 0 && iconv(cd, &ip, &il, &op, &ol) == (size_t)-1) {
		if (errno == E2BIG) break;	/* full: stop at the last whole character */
		ip++; il--;	/* skip a byte that does not convert */
	}
	*op = 0;
	iconv_close(cd);
}

static void to_utf8(const char *sjis, size_t len, char *out, size_t outsz)
{
	size_t n = strnlen(sjis, len);
	conv("UTF-8", "CP932", sjis, n, out, outsz);
}

/* UTF-8 text to a fixed Shift_JIS field, zero filled */
static void to_sjis(const char *utf8, char *out, size_t outsz)
{
	char buf[4096];
	memset(out, 0, outsz);
	if (!utf8) return;
	conv("CP932", "UTF-8", utf8, strlen(utf8), buf, outsz < sizeof buf ? outsz + 1 : sizeof buf);
	memcpy(out, buf, strlen(buf));
}

static short add_str(FSTRS *s, const char *utf8, short kind)
{
	if (!utf8 || !*utf8) return 0;
	size_t cap = strlen(utf8) * 2 + 2;
	char *buf = malloc(cap);
	conv("CP932", "UTF-8", utf8, strlen(utf8), buf, cap);
	short id = 1;
	for (int i = 0; i < s->n; i++) if (s->v[i].id >= id) id = s->v[i].id + 1;
	s->v = realloc(s->v, sizeof(FSTR) * (s->n + 1));
	FSTR *f = &s->v[s->n++];
	f->id = id; f->kind = kind; f->sz = (int)strlen(buf); f->str = buf;
	return id;
}

static FSTR *find_str(FSTRS *s, int id)
{
	if (id <= 0) return NULL;
	for (int i = 0; i < s->n; i++) if (s->v[i].id == id) return &s->v[i];
	return NULL;
}

static int get_str(FSTRS *s, int id, char *out)
{
	FSTR *f = find_str(s, id);
	if (!f) return 1;
	if (out) conv("UTF-8", "CP932", f->str, f->sz, out, (size_t)f->sz * 3 + 1);
	return 0;
}

static int str_size(FSTRS *s, int id)
{
	FSTR *f = find_str(s, id);
	return f ? f->sz * 3 + 1 : 0;
}

/* reads sz+1 bytes per string when term is set (FMT), sz bytes otherwise (SP1) */
static int read_strs(const uchar *p, size_t len, size_t *pos, int cnt, FSTRS *s, int term)
{
	for (int i = 0; i < cnt; i++) {
		if (*pos + 8 > len) return -1;
		FSTR f;
		memcpy(&f.id, p + *pos, 2); memcpy(&f.kind, p + *pos + 2, 2); memcpy(&f.sz, p + *pos + 4, 4);
		*pos += 8;
		if (f.sz < 0 || *pos + f.sz > len) return -1;
		f.str = malloc(f.sz + 1);
		memcpy(f.str, p + *pos, f.sz); f.str[f.sz] = 0;
		*pos += f.sz + (term ? 1 : 0);
		s->v = realloc(s->v, sizeof(FSTR) * (s->n + 1));
		s->v[s->n++] = f;
	}
	return 0;
}

static FMT *parse_fmt(const uchar *p, size_t len)
{
	if (len < sizeof(FHDR_FILE)) return NULL;
	FMT *f = calloc(1, sizeof(FMT));
	memcpy(&f->hdr, p, sizeof(FHDR_FILE));
	size_t pos = sizeof(FHDR_FILE);
	f->nrec = f->hdr.rec_cnt[0] > 0 ? f->hdr.rec_cnt[0] : 0;
	if (pos + (size_t)f->nrec * sizeof(FREC_FILE) > len) { free(f); return NULL; }
	f->recs = calloc(f->nrec + 1, sizeof(FREC_FILE));
	memcpy(f->recs, p + pos, f->nrec * sizeof(FREC_FILE));
	pos += f->nrec * sizeof(FREC_FILE);
	if (read_strs(p, len, &pos, f->hdr.str_cnt[0], &f->strs, 1) != 0) { free(f); return NULL; }
	return f;
}

static uchar *read_file(const char *path, size_t *len)
{
	FILE *fp = fopen(path, "rb");
	if (!fp) return NULL;
	fseek(fp, 0, SEEK_END);
	long n = ftell(fp);
	fseek(fp, 0, SEEK_SET);
	uchar *p = malloc(n > 0 ? n : 1);
	*len = fread(p, 1, n, fp);
	fclose(fp);
	return p;
}

int FmtCreate_DLL(void)
{
	return -2;	/* no protector */
}

int FmtLoad_DLL(const char *path)
{
	size_t len;
	uchar *p = path ? read_file(path, &len) : NULL;
	if (!p) return -1;
	FMT *f = parse_fmt(p, len);
	free(p);
	return f ? new_handle(f, 'F') : -1;
}

int Get_FmtHd_DLL(void *h, FMTHDRD *d)
{
	FMT *f = get_obj(h, 'F');
	if (!f || !d) return -1;
	FHDR_FILE *s = &f->hdr;
	FMTHDR_FIELDS(COPY)
	to_utf8(s->name, sizeof s->name, d->name, sizeof d->name);
	return 0;
}

int Get_FmtRec_DLL(void *h, int count, FRECD *d)
{
	FMT *f = get_obj(h, 'F');
	if (!f || !d || count < 0 || count >= f->nrec) return -1;
	FREC_FILE *s = &f->recs[count];
	FREC_FIELDS(COPY)
	to_utf8(s->name, sizeof s->name, d->name, sizeof d->name);
	d->alloc_size = d->save_data_size = 0;
	return 0;
}

int get_fmt_fstr_DLL(void *h, int id, char *out)
{
	FMT *f = get_obj(h, 'F');
	return f ? get_str(&f->strs, id, out) : -1;
}

int get_fmt_macro_size_DLL(void *h, int id)
{
	FMT *f = get_obj(h, 'F');
	return f ? str_size(&f->strs, id) : 0;
}

int FRECD_AddRec_Ex_DLL(void *h, const FREC_ADD_EX *a, int *recno)
{
	FMT *f = get_obj(h, 'F');
	if (!f || !a) return -1;
	FREC_FILE r;
	memset(&r, 0, sizeof r);
	r.id[0] = (short)f->nrec;
	r.page[0] = a->Page_No; r.column[0] = a->FPos_X; r.line[0] = a->FPos_Y;
	r.len[0] = (short)a->FLen;
	to_sjis(a->sFName, r.name, sizeof r.name);
	r.attr[0] = a->attr_1; r.attr[1] = a->attr_2; r.attr[2] = a->attr_3; r.attr[3] = a->attr_4;
	r.sign[0] = a->sign; r.point[0] = a->point; r.veri[0] = a->veri; r.pad[0] = a->pad;
	r.seq[0] = (short)a->Hiki_Jun;
	r.dkind[0] = a->dkind; r.tab[0] = a->tab; r.jmp[0] = a->jmp; r.bound[0] = a->bound;
	r.dup[0] = a->dup; r.modulo[0] = a->modulo;
	r.modulo_id[0] = add_str(&f->strs, a->modulo_str, 2);
	r.range_check[0] = a->range_check;
	r.range_id[0] = add_str(&f->strs, a->range_str, 3);
	r.keisan_mode[0] = a->keisan_mode;
	r.keisan_id[0] = add_str(&f->strs, a->keisan_str, 4);
	r.value_id[0] = add_str(&f->strs, a->sShoki, 1);
	r.img_x[0] = (ushort)a->img_x; r.img_y[0] = (ushort)a->img_y;
	r.img_point_y1[0] = (ushort)a->img_point_y1; r.img_point_x1[0] = (ushort)a->img_point_x1;
	r.img_point_y2[0] = (ushort)a->img_point_y2; r.img_point_x2[0] = (ushort)a->img_point_x2;
	r.img_rate[0] = (uchar)a->img_rate; r.img_angle[0] = (uchar)a->img_angle;
	r.input_seq[0] = (short)a->InputSeq;
	r.db_ID[0] = a->db_ID; r.db_fld[0] = a->db_fld;
	r.pallet_no[0] = a->pallet_no; r.sub_seq[0] = a->sub_seq; r.partID[0] = a->partID; r.srcRecID[0] = a->srcRecID;
	for (int i = 0; i < 20; i++) r.macro_id[i] = add_str(&f->strs, a->sEvent[i], 5);
	r.regular_exp_id[0] = add_str(&f->strs, a->regular_exp_str, 6);
	f->recs = realloc(f->recs, sizeof(FREC_FILE) * (f->nrec + 1));
	f->recs[f->nrec] = r;
	if (recno) *recno = f->nrec;
	f->nrec++;
	return 0;
}

int FRECD_AddRec_Test_Ex_DLL(void *h, const FREC_ADD_EX *a, int *recno)
{
	return FRECD_AddRec_Ex_DLL(h, a, recno);
}

/* the log, "id,type,message" lines: 0x1001 no items, 0x100A an input order used twice */
static void write_log(FMT *f, const char *logpath)
{
	FILE *fp = fopen(logpath, "wb");
	if (!fp) return;
	char msg[256];
	if (f->nrec == 0) {
		to_sjis("項目がありません", msg, sizeof msg - 1);
		fprintf(fp, "1,%d,%s\r\n", 0x1001, msg);
	}
	for (int i = 0; i < f->nrec; i++) {
		for (int j = 0; j < i; j++) {
			if (f->recs[i].seq[0] > 0 && f->recs[i].seq[0] == f->recs[j].seq[0]) {
				to_sjis("入力順序が重複しています", msg, sizeof msg - 1);
				fprintf(fp, "%d,%d,%s\r\n", i + 1, 0x100A, msg);
				break;
			}
		}
	}
	fclose(fp);
}

static int save_fmt(void *h, const char *path, const FMT_ADD *a, const char *logpath)
{
	FMT *f = get_obj(h, 'F');
	if (!f || !path) return -1;
	FHDR_FILE *hd = &f->hdr;
	memcpy(hd->ver, ".SpFMT40", 9);
	if (a) {
		for (int i = 0; i < 15; i++) {
			short id = add_str(&f->strs, a->sEvent[i], 7);
			if (id) hd->macro[i] = id;
			id = add_str(&f->strs, a->sEvent_ext[i], 7);
			if (id) hd->macro_ext[i] = id;
		}
		if (a->MaxColum > 0) hd->max_col[0] = (uchar)a->MaxColum;
		if (a->maxRow > 0) hd->max_line[0] = (uchar)a->maxRow;
		if (a->name && *a->name) to_sjis(a->name, hd->name, sizeof hd->name - 1);
		short id = add_str(&f->strs, a->commnet, 8);
		if (id) hd->comment_id[0] = id;
		if ((id = add_str(&f->strs, a->attrstrs, 9))) hd->attr_str_id[0] = id;
		if ((id = add_str(&f->strs, a->attrnums, 9))) hd->attr_value_id[0] = id;
	}
	int rec_len = 0, pg = 0, sz = 0;
	for (int i = 0; i < f->nrec; i++) {
		rec_len += f->recs[i].len[0];
		if (f->recs[i].page[0] > pg) pg = f->recs[i].page[0];
	}
	for (int i = 0; i < f->strs.n; i++) sz += 8 + f->strs.v[i].sz + 1;
	hd->rec_cnt[0] = (short)f->nrec;
	hd->rec_len[0] = (ushort)rec_len;
	hd->pg_cnt[0] = (uchar)pg;
	hd->str_cnt[0] = (short)f->strs.n;
	hd->str_sz[0] = sz;
	FILE *fp = fopen(path, "wb");
	if (!fp) return -1;
	fwrite(hd, sizeof *hd, 1, fp);
	fwrite(f->recs, sizeof(FREC_FILE), f->nrec, fp);
	for (int i = 0; i < f->strs.n; i++) {
		FSTR *s = &f->strs.v[i];
		fwrite(&s->id, 2, 1, fp); fwrite(&s->kind, 2, 1, fp); fwrite(&s->sz, 4, 1, fp);
		fwrite(s->str, 1, s->sz, fp); fputc(0, fp);
	}
	fclose(fp);
	if (logpath) write_log(f, logpath);
	return 0;
}

int FmtSave_Ex_log_DLL(void *h, const char *path, const FMT_ADD *a, const char *logpath)
{
	return save_fmt(h, path, a, logpath);
}

int FmtSave_Ex_log_Test_DLL(void *h, const char *path, const FMT_ADD *a, const char *logpath)
{
	return save_fmt(h, path, a, logpath);
}

int Sp1Create_DLL(void)
{
	SP1 *s = calloc(1, sizeof(SP1));
	return new_handle(s, 'S');
}

/* loads the header, the header strings and the embedded formats (records are not kept) */
int Sp1Load_DLL(void *h, const char *path, int st, int ed, int *err)
{
	SP1 *s = get_obj(h, 'S');
	size_t len;
	uchar *p = (s && path) ? read_file(path, &len) : NULL;
	if (err) *err = 0;
	if (!p || len < sizeof(SP1HDR_FILE) + 256 * sizeof(FMTIDX_FILE)) {
		free(p);
		if (err) *err = 1;
		return -1;
	}
	memcpy(&s->hdr, p, sizeof(SP1HDR_FILE));
	size_t pos = sizeof(SP1HDR_FILE);
	FMTIDX_FILE idx[256];
	memcpy(idx, p + pos, sizeof idx);
	pos += sizeof idx + (size_t)s->hdr.dcount[0] * 8;
	int rc = read_strs(p, len, &pos, s->hdr.str_cnt[0], &s->strs, 0);
	for (int i = 0; rc == 0 && i < s->hdr.fcount[0] && i < 256; i++) {
		size_t at = (size_t)idx[i].fmt_seq;
		FMT *f = at < len ? parse_fmt(p + at, len - at) : NULL;
		s->fmt[i] = f ? new_handle(f, 'F') : -1;
	}
	free(p);
	if (rc != 0 && err) *err = 1;
	return rc;
}

int Get_Sp1Hd_DLL(void *h, SP1HDRD *d)
{
	SP1 *sp = get_obj(h, 'S');
	if (!sp || !d) return -1;
	SP1HDR_FILE *s = &sp->hdr;
	SP1HDR_FIELDS(COPY)
	to_utf8(s->name_enter, sizeof s->name_enter, d->name_enter, sizeof d->name_enter);
	to_utf8(s->name_veri, sizeof s->name_veri, d->name_veri, sizeof d->name_veri);
	to_utf8(s->comment, sizeof s->comment, d->comment, sizeof d->comment);
	return 0;
}

int Get_pFmtNo_DLL(void *h, int fmt_no)
{
	SP1 *s = get_obj(h, 'S');
	if (!s || fmt_no < 1 || fmt_no > s->hdr.fcount[0] || fmt_no > 256) return -1;
	return s->fmt[fmt_no - 1];
}

int Sp1GetFstr_DLL(void *h, int id, char *out)
{
	SP1 *s = get_obj(h, 'S');
	return s ? get_str(&s->strs, id, out) : -1;
}

int Sp1GetMacroSize_DLL(void *h, int id)
{
	SP1 *s = get_obj(h, 'S');
	return s ? str_size(&s->strs, id) : 0;
}
