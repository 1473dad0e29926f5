namespace DomainServices.Dto.Security.ActiveDirectory;

/// <summary>
/// Outcome of a directory sign-in check. When IsValid is true the other flags carry no meaning and
/// need not be evaluated.
/// </summary>
public class ActiveDirectoryLoginInfoValidationResult
{
    /// <summary>
    ///     Indikator da li je rezultat validacije success
    ///     Ako je indikator true, ostali indikatori nisu znacajni i ne trebaju se izvrsavati
    /// </summary>
    public bool IsValid { get; set; }

    /// <summary>
    ///     Indikator da li je validan login u odnosu na ActiveDirectory pravila
    /// </summary>
    public bool AreParsedCredentialsValid { get; set; }

    /// <summary>
    ///     Indikator da li je definisan CMSA/CentOS login u kojem se pojavljuje kao domain naziv naziv narske stanice
    ///     U ovom slučaju na smartsense strani se formira domain naziv narske stanice
    /// </summary>
    public bool IsSiteDomainEqual { get; set; }


    /// <summary>
    ///     Indikator da li je navedeni username/password validan
    /// </summary>
    public bool IsActiveDirectoryUser { get; set; }


    /// <summary>
    ///     Indikator da li je dosao do greske prilikom validacije u ActivDirectory-ju
    /// </summary>
    public bool IsActiveDirectoryConnectionProblem { get; set; }

    /// <summary>
    /// Set when the check could not reach the master; its handling is decided by the caller, not
    /// here.
    /// </summary>
    public bool IsNotConnectedToMaster { get; set; }
    
    
    /// <summary>
    ///     Indikator da li se korisnik uspesno uneo u bazu. U suprotnom trenutno se tretira kao validan ali da mu je
    ///     neophodno signalizirati da nije cuvan
    /// </summary>
    public bool CanUpdateUser { get; set; }
}
