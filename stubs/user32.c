/*
 * Stand-in for Windows' user32.dll, for running SitemapGen under Mono on Linux.
 * MultiColumnTree.Tree imports GetSysColor from user32.dll; Mono finds this
 * library as libuser32.so beside the program. It answers the indexes the Tree
 * asks for with Windows' default colours, as COLORREF (0x00BBGGRR).
 */
#include <stdint.h>

uint32_t GetSysColor(int nIndex)
{
	switch (nIndex)
	{
	case 13: /* COLOR_HIGHLIGHT: RGB(0, 120, 215) */
		return 0x00D77800;
	case 14: /* COLOR_HIGHLIGHTTEXT: RGB(255, 255, 255) */
		return 0x00FFFFFF;
	case 15: /* COLOR_BTNFACE: RGB(240, 240, 240) */
		return 0x00F0F0F0;
	}
	return 0;
}
