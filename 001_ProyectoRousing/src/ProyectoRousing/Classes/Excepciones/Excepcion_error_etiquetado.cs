/*
 * Exception that only carries a message, handed on to the base Exception.
 */
using System;

namespace Classes.Excepciones
{
    class Excepcion_error_etiquetado : Exception
    {
        public Excepcion_error_etiquetado(String msg) : base(msg)
        {
        }
    }
}
