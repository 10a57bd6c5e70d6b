/*
 * Declares Direzione with explicit non-sequential values, and Bordo and Lock numbered from 0.
 */
namespace Velberel.Design.Drawer.Drawers {
    public enum Direzione {
        Alto = 180,
        Basso = 0,
        Destra = 90,
        Sinistra = 270        
    }

    public enum Bordo {
        Alto,
        Basso,
        Sinistra,
        Destra, 
        Nessuno
    }

    public enum Lock {
        Si,
        No
    }
}
