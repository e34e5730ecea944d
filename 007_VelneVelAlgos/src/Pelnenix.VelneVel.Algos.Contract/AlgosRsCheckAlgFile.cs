namespace Pelnenix.VelneVel.Algos.Contract
{
    /// <summary>
    /// Zero means success and every failure is negative, so callers may test for a result below
    /// zero.
    /// </summary>
    public enum AlgosRsCheckAlgFile
    {
        AlgosRsFileOk               = 0,   // ALGO-FILE OK
        AlgosRsFileChecksum         = -1,  // Checksum error of ALGO-FILE
        AlgosRsFileDatasize         = -2,  // Wrong size of file file
        AlgosRsFileMagicNumber      = -3,  // Illegal Structure of algo-file
        AlgosRsFileUnknown          = -4   // wrong/unknown ALGO-file
    }
}
