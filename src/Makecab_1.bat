#!/bin/sh
cabwiz Dialpad_Maker_1.inf /cpu sa
