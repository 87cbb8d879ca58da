// The part's hidden string table: its data is not in the source, so every accessor returns its own name as a placeholder.
namespace App.Resources
{
    public static class StringResources
    {
        public static string BGL() => nameof(BGL);
        public static string BGN() => nameof(BGN);
        public static string BGO() => nameof(BGO);
        public static string BGP() => nameof(BGP);
        public static string BGQ() => nameof(BGQ);
        public static string BGR() => nameof(BGR);
        public static string BGS() => nameof(BGS);
        public static string BGT() => nameof(BGT);
        public static string BGU() => nameof(BGU);
        public static string BGV() => nameof(BGV);
        public static string BGW() => nameof(BGW);
        public static string BGX() => nameof(BGX);
        public static string BGY() => nameof(BGY);
        public static string BGZ() => nameof(BGZ);
        public static string BGl() => nameof(BGl);
        public static string BGn() => nameof(BGn);
        public static string BGo() => nameof(BGo);
        public static string BGp() => nameof(BGp);
        public static string BGq() => nameof(BGq);
        public static string BGr() => nameof(BGr);
        public static string BGs() => nameof(BGs);
        public static string BGt() => nameof(BGt);
        public static string BGu() => nameof(BGu);
        public static string BGv() => nameof(BGv);
        public static string BGw() => nameof(BGw);
        public static string BGx() => nameof(BGx);
        public static string BGy() => nameof(BGy);
        public static string BGz() => nameof(BGz);
        public static string Bfz() => nameof(Bfz);
        public static string BgA() => nameof(BgA);
        public static string BgB() => nameof(BgB);
        public static string BgC() => nameof(BgC);
        public static string BgD() => nameof(BgD);
        public static string BgE() => nameof(BgE);
        public static string BgF() => nameof(BgF);
        public static string BgG() => nameof(BgG);
        public static string BgH() => nameof(BgH);
        public static string BgI() => nameof(BgI);
        public static string BgJ() => nameof(BgJ);
        public static string BgK() => nameof(BgK);
        public static string BgL() => nameof(BgL);
        public static string Bga() => nameof(Bga);
        public static string Bgb() => nameof(Bgb);
        public static string Bgc() => nameof(Bgc);
        public static string Bgd() => nameof(Bgd);
        public static string Bge() => nameof(Bge);
        public static string Bgf() => nameof(Bgf);
        public static string Bgg() => nameof(Bgg);
        public static string Bgh() => nameof(Bgh);
        public static string Bgi() => nameof(Bgi);
        public static string Bgj() => nameof(Bgj);
        public static string Bgk() => nameof(Bgk);
        public static string Bgl() => nameof(Bgl);
        public static string CE() => nameof(CE);
        public static string Default() => nameof(Default);
        public static string aBQ() => nameof(aBQ);
        public static string aBb() => nameof(aBb);
        public static string aBn() => nameof(aBn);
        public static string aFi() => nameof(aFi);
        public static string aFj() => nameof(aFj);
        public static string amo() => nameof(amo);
        public static string aoA() => nameof(aoA);
        public static string aoR() => nameof(aoR);
        public static string bE() => nameof(bE);
        public static string bF() => nameof(bF);
        public static string bd() => nameof(bd);
        public static string be() => nameof(be);
        public static string e() => nameof(e);
        public static string nM() => nameof(nM);
        public static string np() => nameof(np);
        public static string vO() => nameof(vO);
    }
}
