// Unit-name codes of part 003's unit conversion, declared nowhere in the first commit; the members
// are the names the conversion tables switch on (UnitConversion/UnitConversionExtensions*.cs).
namespace UnitNameEnums
{
    public enum AccelerationUnitName
    {
        CentimeterPerSecondSquared, DecimeterPerSecondSquared, FootPerSecondSquared, InchPerSecondSquared, KilometerPerSecondSquared, KnotPerHour, KnotPerMinute, KnotPerSecond, MeterPerSecondSquared, MicrometerPerSecondSquared, MillimeterPerSecondSquared, NanometerPerSecondSquared, StandardGravity
    }

    public enum AngleUnitName
    {
        Arcminute, Arcsecond, Centiradian, Deciradian, Degree, Gradian, Microdegree, Microradian, Millidegree, Milliradian, Nanodegree, Nanoradian, Radian, Revolution
    }

    public enum AreaMomentOfInertiaUnitName
    {
        CentimeterToTheFourth, DecimeterToTheFourth, FootToTheFourth, InchToTheFourth, MeterToTheFourth, MillimeterToTheFourth
    }

    public enum AreaUnitName
    {
        Acre, Hectare, SquareCentimeter, SquareDecimeter, SquareFoot, SquareInch, SquareKilometer, SquareMeter, SquareMicrometer, SquareMile, SquareMillimeter, SquareNauticalMile, SquareYard, UsSurveySquareFoot
    }

    public enum DensityUnitCode
    {
        QW, Qw, QX, Qx, QY, Qy, QZ, Qz, qA, qa, qB, qb, qC, qc, qD, qd, qE, qe, qF, qf, qG, qg, qH, qh, qI, qi, qJ, qj, qK, qk, qL, ql, qM, qm, qN, qn, qO, qo, qP, qp
    }

    public enum DurationUnitCode
    {
        qq, qR, qr, qS
    }

    public enum ElectricConductivityUnitCode
    {
        qT, qU, qt, qu
    }

    public enum EnergyUnitCode
    {
        qv, qW, qw, qX, qx, qY, qy, qZ, qz
    }

    public enum ForcePerLengthUnitCode
    {
        Ra, RB, Rb, RC, Rc, RD, Rd, RE, Re, RF, Rf, RG, Rg, RH, Rh, RI, Ri, RJ, Rj, RK, Rk, RL, Rl, RM, Rm, RN, Rn, RO, Ro, RP, Rp, RQ, Rq, RR, Rr, RS, Rs, RT
    }

    public enum ForceUnitCode
    {
        RU, Ru, RV, Rv, RW, Rw, RX, Rx, RY, Ry, RZ, Rz, rA, ra
    }

    public enum LengthUnitCode
    {
        rb, rC, rc, rD, rd, rE, re, rF, rf, rG, rg, rH, rh, rI, ri, rJ
    }

    public enum MassFractionCode
    {
        rK, rk, rL, rl, rM, rm, rN
    }

    public enum MassUnitName
    {
        Gram, Kilogram, Milligram, LongTon, Ounce, Pound, ShortTon, Tonne
    }

    public enum MolalityUnitCode
    {
        MillimolePerKilogram, MolePerGram, MolePerKilogram
    }

    public enum PressureUnitAlias
    {
        ru, rV, rv, rW, rw, rX, rx, rY, ry, rZ, rz, SA, Sa, SB, Sb, SC, Sc, SD, Sd, SE, Se, SF, Sf, SG, Sg, SH, Sh, SI, Si, SJ, Sj, SK, Sk, SL, Sl, SM, Sm, SN, Sn, SO, So, SP
    }

    public enum SpeedUnitAlias
    {
        SQ, Sq, SR, Sr, SS, Ss, ST, St, SU, Su, SV, Sv, SW, Sw, SX, Sx, SY, Sy, SZ, Sz, sA, sa, sB, sb, sC, sc, sD, sd, sE, se, sF, sf
    }

    public enum TemperatureDeltaUnitAlias
    {
        sg, sH, sh, sI, si, sJ, sj, sK, sk
    }

    public enum TemperatureUnitAlias
    {
        sl, sM, sm, sN, sn, sO, so, sP, sp, sQ
    }

    public enum ThermalExpansionUnitCode
    {
        QU, Qu, QV
    }

    public enum TorquePerLengthUnitName
    {
        KilogramForceCentimeterPerMeter, KilogramForceMeterPerMeter, KilogramForceMillimeterPerMeter, KilonewtonCentimeterPerMeter, KilonewtonMeterPerMeter, KilonewtonMillimeterPerMeter, KilopoundForceFootPerFoot, KilopoundForceInchPerFoot, MeganewtonCentimeterPerMeter, MeganewtonMeterPerMeter, MeganewtonMillimeterPerMeter, MegapoundForceFootPerFoot, MegapoundForceInchPerFoot, NewtonCentimeterPerMeter, NewtonMeterPerMeter, NewtonMillimeterPerMeter, PoundForceFootPerFoot, PoundForceInchPerFoot, TonneForceCentimeterPerMeter, TonneForceMeterPerMeter, TonneForceMillimeterPerMeter
    }

    public enum TorqueUnitName
    {
        TC, Tc, TD, Td, TE, Te, TF, Tf, TG, Tg, TH, Th, TI, Ti, TJ, Tj, TK, Tk, TL, Tl, TM
    }

    public enum VolumeUnitName
    {
        TN, Tn, TO, To, TP, Tp, TQ, Tq, TR, Tr, TS, Ts, TT, Tt, TU, Tu, TV, Tv, TW, Tw, TX, Tx, TY, Ty, TZ, Tz, tA, ta, tB, tb, tC, tc, tD, td, tE, te, tF, tf, tG, tg, tH, th, tI, ti, tJ, tj, tK, tk, tL, tl
    }
}
