/*
 * Pairs a record link with the link of the user it targets.
 */
using CALTARIOClientLibraryDecl1;
 
namespace PGMessageDecl1;

public class SMessageRecipientClusterData
{
    public SLink ID;
    public SLink UserID;
}
