/* Stand-in for the native licence libraries LicManCliWrapper2004 and ams2004 (the licence server
 * client). There is no licence server here: every request and confirmation is refused, so the
 * editor runs unlicensed (the save limit stays in force). Built as both .so files. */
#include <string.h>

#define LIC_NO_SERVER 1

int Lic_ErrorCode(int x) { (void)x; return 0; }

int ConfirmAllLicensesWin(void) { return LIC_NO_SERVER; }

int GetErrMsg(int errNum, char *errMsg)
{
    (void)errNum;
    strcpy(errMsg, "No licence server.");
    return 0;
}

void ReleaseAllLicensesWin(void) { }

void ReleaseLicenseWin(const char *moduleName, const char *subModuleName) { (void)moduleName; (void)subModuleName; }

int RequestLicenseWin(int rndNum, const char *moduleName, const char *subModuleName, int versionMajor, int versionMinor,
                      int maxNode1, int maxNode2, const char *maxNode3, const char *maxNode4, int startTimer)
{
    (void)rndNum; (void)moduleName; (void)subModuleName; (void)versionMajor; (void)versionMinor;
    (void)maxNode1; (void)maxNode2; (void)maxNode3; (void)maxNode4; (void)startTimer;
    return LIC_NO_SERVER;
}

int GetMaxNodesByModuleName(const char *moduleName, long long *maxNode1, long long *maxNode2, char *maxNode3, char *maxNode4)
{
    (void)moduleName;
    *maxNode1 = 0;
    *maxNode2 = 0;
    maxNode3[0] = 0;
    maxNode4[0] = 0;
    return LIC_NO_SERVER;
}
